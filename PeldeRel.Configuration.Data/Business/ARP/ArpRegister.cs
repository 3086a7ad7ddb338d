/*
 * A register of the filing structure (a row of N_ARP_REGISTER) in its folder.
 */
using PeldeRel.Configuration.Interface.Business.ARP;

namespace PeldeRel.Configuration.Data.Business.ARP
{
    public class ArpRegister : IArpRegister
    {
        public ArpRegister()
        {
        }

        /// <summary>
        /// ArpOrdner.CloneFor uses this constructor to tie each copied register to the copied
        /// folder.
        /// </summary>
        public ArpRegister(IArpOrdner ordner)
        {
            Ordner = ordner;
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public string Zugriffsliste { get; set; }

        public IArpOrdner Ordner { get; set; }

        public string SysrowId { get; set; }

        public object Clone()
        {
            // The copy is shallow and keeps the same Ordner; folder clones build registers with
            // new ArpRegister(copy) instead of this method, so the copies point to the new folder.
            return MemberwiseClone();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
