/*
 * Reads the key-value files of a structured export (index.txt, customProperties.txt): one field a
 * line as NAME=VALUE, UTF-8 (a byte order mark selects another Unicode encoding). Lines without
 * '=' are skipped; names and values are trimmed; a later line with the same name wins. Names are
 * matched without regard to case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PeldeRel.MobileClient.Data
{
  public static class IndexFile
  {
    public static Dictionary<string, string> ReadFromFile(string fileName)
    {
      var fields = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
      foreach (string line in File.ReadAllLines(fileName, Encoding.UTF8))
      {
        int separator = line.IndexOf('=');
        if (separator <= 0)
        {
          continue;
        }
        fields[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
      }
      return fields;
    }
  }
}
