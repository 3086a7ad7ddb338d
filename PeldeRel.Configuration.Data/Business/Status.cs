/*
 * A document or voucher status (a row of N_DOKU_STATUS or N_BELEG_STATUS): name, the context and
 * Koli flags, whether it is a standard status ("1"), its place in the list and whether it may be
 * edited; a change of a value is announced for the lists bound to it.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using PeldeRel.Configuration.Interface.Business;

namespace PeldeRel.Configuration.Data.Business
{
    public class Status : IStatus
    {
        private string statusSysrowid;
        private int statusId;
        private string statusBez;
        private bool statusKontext;
        private bool statusKoli;
        private string statusStandard;
        private int statusReihenfolge;
        private bool statusNichteditierbar;

        public event PropertyChangedEventHandler PropertyChanged;

        public string StatusSysrowid { get { return statusSysrowid; } set { Set(ref statusSysrowid, value); } }

        public int StatusId { get { return statusId; } set { Set(ref statusId, value); } }

        public string StatusBez { get { return statusBez; } set { Set(ref statusBez, value); } }

        public bool StatusKontext { get { return statusKontext; } set { Set(ref statusKontext, value); } }

        public bool StatusKoli { get { return statusKoli; } set { Set(ref statusKoli, value); } }

        public string StatusStandard { get { return statusStandard; } set { Set(ref statusStandard, value); } }

        public int StatusReihenfolge { get { return statusReihenfolge; } set { Set(ref statusReihenfolge, value); } }

        public bool StatusNichteditierbar { get { return statusNichteditierbar; } set { Set(ref statusNichteditierbar, value); } }

        public object Clone()
        {
            return MemberwiseClone();
        }

        public override string ToString()
        {
            return StatusBez;
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            if (Equals(field, value))
                return;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
