/*
 * A stamp of the DMS: its picture (Pfad) or text with font, size, colour, form, scaling, position
 * and validity, and the users it is assigned to.
 */
using System;
using System.Collections.Generic;
using PeldeRel.Configuration.Interface.Business;

namespace PeldeRel.Configuration.Data.Business
{
    public class Stempel : IStempel
    {
        public int Id { get; set; }

        public Guid Guid { get; set; }

        public string Name { get; set; }

        public string Pfad { get; set; }

        public string Text { get; set; }

        public string Schriftart { get; set; }

        public int Textgroesse { get; set; }

        public int Textfarbe { get; set; }

        public int TextForm { get; set; }

        public int Skaliert { get; set; }

        public int Position { get; set; }

        public int Gueltigkeit { get; set; }

        public string GueltigkeitText { get; set; }

        public IList<int> UserIds { get; set; } = new List<int>();
    }
}
