/*
 * Describes one settings entry addressed by IniFile number, section and key, holding its current
 * and original values side by side with a delete flag.
 */
namespace PeldeRel.Configuration.Interface.Business
{
  using System.ComponentModel;

  public interface IDmsSetting : INotifyPropertyChanged
  {
    int IniFile { get; set; }

    string Section { get; set; }

    string Key { get; set; }

    string Value { get; set; }

    string OriginalValue { get; set; }

    bool DeleteEntry { get; set; }
  }
}
