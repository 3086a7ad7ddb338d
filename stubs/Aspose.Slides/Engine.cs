/*
 * Stand-in for Aspose.Slides: the error of every member that needs the document engine. The
 * engine is not rebuilt; the program reaches these members only with a licence set, which this
 * stand-in never accepts (see License).
 */
using System;

namespace Aspose.Slides
{
  internal static class Engine
  {
    internal static Exception NotRebuilt()
    {
      return new NotSupportedException("Aspose.Slides stand-in: the document engine is not available.");
    }
  }
}
