/*
 * SQL texts of the data-quality plug-ins, copied unchanged from the files named above each group,
 * as the plug-ins send them. The tests run them through SqlClient against the DMS database until
 * the plug-ins themselves are built; the data layer's own SQL runs through its services (see the
 * tests of 021 and 003).
 */
namespace DmsDatabase.Tests
{
    internal static class GivenSql
    {
        // 034 InvalidCharsDataAccess (I_ARCHIV statement and its WHERE), 018 UIDDataAccess.2 (format check of I_ARCHIV)
        internal static string InvalidCharsArchive(string column)
        {
            return $@"SELECT A.XXSYSID, A.UNIQUE_DOK_ID, A.XHDOC, A.DOKU_NR AS NUMMER, A.{column} AS BEZ 
                                   FROM I_ARCHIV AS A
                                   WHERE ";
        }

        internal static string InvalidCharsWhere(string column)
        {
            return $@"PATINDEX('%' + CHAR(0x01) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x02) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x03) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x04) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x05) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x06) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x07) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x08) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x0B) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x0C) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x0E) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x0F) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x10) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x11) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x12) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x13) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x14) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x15) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x16) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x17) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x18) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x19) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x1A) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x1B) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x1C) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x1D) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x1E) + '%', [{column}]) + 
                                   PATINDEX('%' + CHAR(0x1F) + '%', [{column}]) > 0  
                                        AND SYSINDEXSTATE < 65000";
        }

        internal const string UidFormatArchive =
            @"SELECT A.XXSYSID, A.UNIQUE_DOK_ID, A.DOKU_NR AS NUMMER, A.ARP_BEREICH_BEZ, A.ARP_ORDNER_BEZ,
                                        A.ARP_REGISTER_BEZ, A.MANDANT_NR, A.MANDANT_BEZ, A.XHDOC, (SELECT new_id from TORDEREL.v_dms_GetNewGUID) as NewUid
                                    FROM I_ARCHIV AS A
                                    WHERE A.UNIQUE_DOK_ID NOT LIKE REPLACE('00000000-0000-0000-0000-000000000000', '0', '[0-9a-fA-F]') AND A.SYSINDEXSTATE < 65000";

    }
}
