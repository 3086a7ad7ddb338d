/*
 * Exception type with no extra state beyond its message, so callers can catch it by type.
 */
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender
{
  public class ControlProcessException : Exception
  {
    public ControlProcessException()
    {             
    }

    /// <summary>
    /// A null message is treated as empty by concatenation, so only the prefix remains.
    /// </summary>
    public ControlProcessException(string message) : 
      base("Torderel.PeldeRel.DocTrayPlugIn.Workflow.ControlProcessException: " + message)
    {          
    }
  }
}
