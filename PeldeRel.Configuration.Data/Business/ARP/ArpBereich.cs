/*
 * An area of the filing structure (a row of N_ARP_BEREICH) with its folders: its number, the
 * name in the DMS (NameDms) and in the master data (Name), the access list and the number of the
 * office's area (FubId).
 */
using System.Collections.Generic;
using System.Linq;
using PeldeRel.Configuration.Interface.Business.ARP;

namespace PeldeRel.Configuration.Data.Business.ARP
{
    public class ArpBereich : IArpBereich
    {
        public int Id { get; set; }

        public int FubId { get; set; }

        public string Name { get; set; }

        public string NameDms { get; set; }

        public string Zugriffsliste { get; set; }

        public IList<IArpOrdner> Ordner { get; set; } = new List<IArpOrdner>();

        public string SysrowId { get; set; }

        /// <summary>A copy of the area with copies of its folders and registers.</summary>
        public object Clone()
        {
            var copy = (ArpBereich)MemberwiseClone();
            copy.Ordner = Ordner.Select(ordner => (IArpOrdner)((ArpOrdner)ordner).CloneFor(copy)).ToList();
            return copy;
        }

        public override string ToString()
        {
            return NameDms;
        }
    }
}
