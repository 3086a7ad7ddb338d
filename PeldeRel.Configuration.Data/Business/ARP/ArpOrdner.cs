/*
 * A folder of the filing structure (a row of N_ARP_ORDNER) in its area, with its registers.
 */
using System.Collections.Generic;
using System.Linq;
using PeldeRel.Configuration.Interface.Business.ARP;

namespace PeldeRel.Configuration.Data.Business.ARP
{
    public class ArpOrdner : IArpOrdner
    {
        public ArpOrdner()
        {
        }

        public ArpOrdner(IArpBereich bereich)
        {
            Bereich = bereich;
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public string Zugriffsliste { get; set; }

        public IArpBereich Bereich { get; set; }

        public IList<IArpRegister> Register { get; set; } = new List<IArpRegister>();

        public string SysrowId { get; set; }

        /// <summary>A copy of the folder with copies of its registers, in the same area.</summary>
        public object Clone()
        {
            return CloneFor(Bereich);
        }

        internal ArpOrdner CloneFor(IArpBereich bereich)
        {
            var copy = (ArpOrdner)MemberwiseClone();
            copy.Bereich = bereich;
            copy.Register = Register.Select(register => (IArpRegister)new ArpRegister(copy) { Id = register.Id, Name = register.Name, Zugriffsliste = register.Zugriffsliste, SysrowId = register.SysrowId }).ToList();
            return copy;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
