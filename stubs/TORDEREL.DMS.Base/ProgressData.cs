/*
 * Stand-in: one step of a progress, with the text shown while it runs.
 */
namespace TORDEREL.DMS.Base
{
    public class ProgressData
    {
        public ProgressData(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }
}
