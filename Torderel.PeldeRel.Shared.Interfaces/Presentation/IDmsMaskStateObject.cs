/*
 * The state of an archive mask as the program last saw it: the value of each input field by its
 * name (null for one never seen), whether the responsible-employee field has a fixed preset and
 * whether the subject was saved.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Presentation
{
    public interface IDmsMaskStateObject
    {
        string this[string fieldName] { get; set; }

        bool HasErledigerVorbelegung { get; set; }

        bool IsTopicSaved { get; set; }
    }
}
