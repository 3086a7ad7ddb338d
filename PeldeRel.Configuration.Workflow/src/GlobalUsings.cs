/*
 * The op-code catalogues of the configuration tool's recorder calls, which the work items name as
 * OpCodes.<module> (PeldeRel.Configuration.Interface.OpCodes).
 */
global using OpCodes = PeldeRel.Configuration.Interface.OpCodes;
