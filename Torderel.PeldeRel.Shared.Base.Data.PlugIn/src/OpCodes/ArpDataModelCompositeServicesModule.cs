/*
 * Trace codes for the ARP composite services, all under module ArpDataModelCompositeServices (38)
 * and grouped by number: folder operations and checks 1 to 6, register 10 to 12, area 20 to 22.
 */
using System.Diagnostics.CodeAnalysis;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Base.Data.OpCodes
{
    public sealed class ArpDataModelCompositeServicesModule : SharedLayerDataComponent
    {
        private const Module MODULE = Module.ArpDataModelCompositeServices;

        public static readonly OPCode FolderInsert = Create(1, OPCodeTags.None);
        public static readonly OPCode GuardFolderParent = Create(2, OPCodeTags.None);
        public static readonly OPCode FolderUpdate = Create(3, OPCodeTags.None);
        public static readonly OPCode FolderDelete = Create(4, OPCodeTags.None);
        public static readonly OPCode GuardFolderChildren = Create(5, OPCodeTags.None);
        public static readonly OPCode IsFolderEmpty = Create(6, OPCodeTags.None);

        /// <summary>
        /// Numbers 7 to 9 stay unused, keeping folder and register codes in separate ranges; a new
        /// code must not reuse a number already taken in this module.
        /// </summary>
        public static readonly OPCode RegisterInsert = Create(10, OPCodeTags.None);
        public static readonly OPCode GuardRegisterParent = Create(11, OPCodeTags.None);
        public static readonly OPCode RegisterUpdate = Create(12, OPCodeTags.None);

        /// <summary>
        /// Areas have only delete and emptiness codes here; 13 to 19 stay unused.
        /// </summary>
        public static readonly OPCode AreaDelete = Create(20, OPCodeTags.None);
        public static readonly OPCode GuardAreaChildren = Create(21, OPCodeTags.None);
        public static readonly OPCode IsAreaEmpty = Create(22, OPCodeTags.None);

        /// <summary>
        /// Same construction as the other module classes, with only MODULE differing, so equal code
        /// numbers in different modules still give distinct codes.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.SharedComponents, (int)Layer, (int)COMPONENT, (int)MODULE, code, tags);
        }
    }
} // <--- End of NameSpace
