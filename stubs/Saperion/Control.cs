/*
 * Stand-in for the archive client: a control of an open form, as its mask definition gives it.
 * Its id is 8192 plus its place in the form's controls (counted from 0); its value is the form's
 * field of the same name. Position and size are laid out one control under the other.
 */
namespace Saperion
{
    public sealed class Control
    {
        public const int FirstId = 8192;
        private readonly Mask form;

        internal Control(Mask form, string name, int type, int index)
        {
            this.form = form;
            Name = name;
            Type = type;
            IDNr = FirstId + index;
            HWnd = Handles.Next(form.HWnd);
            Top = 10 + 25 * index;
        }

        public string Name { get; }

        public int Type { get; }

        public int IDNr { get; }

        public int HWnd { get; set; }

        public string Value { get { return form.Field(Name) ?? string.Empty; } set { form.SetField(Name, value); } }

        public bool Enabled { get; set; } = true;

        public bool Visible { get; set; } = true;

        public int Left { get; set; } = 10;

        public int Top { get; set; }

        public int Width { get; set; } = 200;

        public int Height { get; set; } = 20;

        public int Mandatory { get; set; }

        public int Limit => 0;

        public int ButtonType => 0;

        public string BitmapPath => string.Empty;

        public int Levels => 0;

        public bool SaveContent { get; set; }

        public bool Variable => false;

        public bool PersistentVariable => false;

        public Collection OLLevels => new Collection(() => new object[0]);

        public Collection ResultFields => new Collection(() => new object[0]);
    }
}
