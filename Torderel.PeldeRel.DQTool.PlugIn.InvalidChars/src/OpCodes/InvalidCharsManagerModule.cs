/*
 * Defines the trace op codes recorded by InvalidCharsManager. Each one combines the RealTimeTrace
 * domain, the DocumentQualityTool product, the plug-in component, the InvalidCharsManagerModule
 * module and a per-method code.
 */
using Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using static Torderel.PeldeRel.DQTool.PlugIn.InvalidChars.OpCodes.PlugInInvalidCharsComponent;


namespace Torderel.PeldeRel.DQTool.PlugIn.InvalidChars.OpCodes
{
     public sealed class InvalidCharsManagerModule : PlugInInvalidCharsComponent
     {
         private const Module MODULE = Module.InvalidCharsManagerModule;        
         /// <summary>
         /// Product, component and module are the same for every field in this class, so the code
         /// argument alone tells its op codes apart.
         /// </summary>
         private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.Default)
         {
             return new OPCode(OPDomain.RealTimeTrace, (int) DmsApplication.Product.DocumentQualityTool, (int) COMPONENT, (int) MODULE, code, tags);
         }        

         /// <summary>
         /// Codes 1 to 5 belong to CleanUpInvalidChars, HandleIssueGroups and the three column-name
         /// lookups, in that order.
         /// </summary>
         public static readonly OPCode CleanUpInvalidChars = Create(1);
         public static readonly OPCode HandleIssueGroups = Create(2);
         public static readonly OPCode GetBetreffColumnNameByTable = Create(3);
         public static readonly OPCode GetBemerkungColumnNameByTable = Create(4);
         public static readonly OPCode GetWiBezColumnNameByTable = Create(5);
     }
}
