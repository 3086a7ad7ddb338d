/*
 * Groups settings under one read-only section key, with their key-value pairs held in a
 * dictionary.
 */
namespace PeldeRel.Configuration.Interface.Business
{
  using System.Collections.Generic;

  public interface IIniClass
  {
    string SectionKey { get; }

    Dictionary<string, string> KeysDictionary { get; set; }
  }
}
