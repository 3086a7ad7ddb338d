-- The DMS database (PostgreSQL form, created by the SQL Server replacement in an empty database at
-- its first start): the master-data tables N_*, the system row SYS_TORDEREL, the key/value settings
-- u_dms_eigenschaften, the users' saved filters u_dms_filter, the stamps u_dms_stempel(_user), the
-- archive's access lists XSACL, users XSUSR_Schema and revisions XREVISE, the document index tables
-- I_ARCHIV / I_BELEG / I_KAMMER with their SysACLUserList tables, the audit records of changes to
-- archive documents DATAQUALITYINFO, and the TORDEREL view, functions and procedures that the
-- program calls. Tables sit in schema dbo, the program's own objects in schema torderel; names keep
-- the spelling the program uses. A procedure is a function whose integer result is the procedure's
-- return value.

CREATE SCHEMA dbo;
CREATE SCHEMA torderel;

CREATE TABLE dbo.u_dms_eigenschaften (
    eigenschaft varchar(100) PRIMARY KEY,
    wert varchar(4000)
);

-- The saved searches (filters) of the users, one row for each condition a filter sets on a column
-- (e.g. Document.DokuStatus = offen), which the configuration tool reports when a status changes.
CREATE TABLE dbo.u_dms_filter (
    ersteller varchar(100),
    filtername varchar(255),
    spalte varchar(100),
    wert varchar(255)
);

-- The stamps of the DMS (configuration tool's stamp management) and the users each is assigned to
-- (user id -1: the office's stamps, for every user).
CREATE TABLE dbo.u_dms_stempel (
    stempel_id integer,
    stempel_guid varchar(40),
    name varchar(255),
    pfad varchar(1000),
    text varchar(1000),
    schriftart varchar(100),
    textgroesse integer,
    textfarbe integer,
    textform integer,
    skaliert integer,
    position integer,
    gueltigkeit integer
);

CREATE TABLE dbo.u_dms_stempel_user (
    stempel_guid varchar(40),
    user_id integer
);

CREATE TABLE dbo."N_ABS_EMPF" (
    "ABS_EMPF_BEZ" varchar(100),
    "ABS_EMPF_NR" integer,
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_AKTE" (
    "RA_AKTEN_NR" varchar(20),
    "RA_AZ" varchar(100),
    "RA_RUBRUM" varchar(100),
    "RA_REGISTER_NR" varchar(16),
    "RA_AKTEN_LFD_NR" integer,
    "RA_AKTEN_JAHR" integer,
    "RA_AKTEN_STANDORT" integer,
    "RA_AKTEN_U_STANDORT" integer,
    "RA_PROJEKT_NR" varchar(40),
    "RA_SB" varchar(100),
    "RA_SB_NR" integer,
    "RA_PARTNER" varchar(100),
    "RA_PARTNER_NR" integer,
    "RA_REFERAT" varchar(100),
    "RA_ROLLE" varchar(100),
    "RA_AKTE_ABGELEGT" varchar(2),
    "RA_AKTEN_GUID" varchar(128),
    "AKTE_ACL" varchar(100),
    "AUFTRAG_AJ_NR" varchar(15),
    "AUFTRAG_BEZ" varchar(100),
    "MANDANT_ID" varchar(10),
    "MANDANT_NR" varchar(10),
    "MANDANT_BEZ" varchar(100),
    "KZL_NL_GUID" varchar(128),
    "KZL_NL_ID" varchar(20),
    "KZL_NL_NR" varchar(10),
    "KZL_NL_BEZ" varchar(100),
    "KZL_UNT_GUID" varchar(128),
    "KZL_UNT_ID" integer,
    "KZL_UNT_NR" varchar(10),
    "KZL_UNT_BEZ" varchar(100),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_ARP_BEREICH" (
    "ARP_BEREICH_ID" integer,
    "ARP_BEREICH_ACL" varchar(100),
    "ARP_BEREICH_BEZ" varchar(100),
    "ARP_BEREICH_BEZ_DMS" varchar(100),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_ARP_ORDNER" (
    "ARP_ORDNER_ID" integer,
    "ARP_ORDNER_ACL" varchar(100),
    "ARP_ORDNER_BEZ" varchar(100),
    "ARP_BEREICH_LINK" integer,
    "ARP_BEREICH_BEZ" varchar(100),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_ARP_REGISTER" (
    "ARP_REGISTER_ID" integer,
    "ARP_REGISTER_ACL" varchar(100),
    "ARP_REGISTER_BEZ" varchar(100),
    "ARP_ORDNER_LINK" integer,
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_ARTIKEL" (
    "ARTIKEL_ID" integer,
    "ARTIKEL_NR" varchar(100),
    "ARTIKEL_BEZ" varchar(100),
    "ARTIKEL_UID" varchar(128),
    "MANDANT_ID" varchar(10),
    "MANDANT_NR" varchar(10),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer
);

CREATE TABLE dbo."N_AUFTRAG" (
    "AUFTRAG_AJ_NR" varchar(15),
    "AUFTRAG_BEZ" varchar(100),
    "AUFTRAG_ABRECHNUNG" varchar(100),
    "AUFTRAG_ABWICKLUNG" varchar(100),
    "AUFTRAG_ANLAGEDATUM" timestamp(3),
    "AUFTRAG_ARTENGRUPPE" varchar(10),
    "AUFTRAG_ARTENGR_BEZ" varchar(100),
    "AUFTRAG_ART" varchar(10),
    "AUFTRAG_ART_BEZ" varchar(100),
    "AUFTRAG_VERANTW" varchar(100),
    "AUFTRAG_VJ" varchar(4),
    "AUFTRAG_WJ" varchar(4),
    "AUFTRAG_PARTNER_ID" integer,
    "AUFTRAG_PARTNER_NR" integer,
    "AUFTRAG_PARTNER_NAME" varchar(100),
    "AUFTRAG_GUID" varchar(128),
    "AUFTRAG_ACL" varchar(100),
    "MANDANT_ID" varchar(10),
    "MANDANT_NR" varchar(10),
    "KZL_UNT_ID" integer,
    "KZL_UNT_NR" varchar(10),
    "AUFTRAG_UNTERNEHMEN" varchar(100),
    "KZL_NL_ID" varchar(20),
    "KZL_NL_NR" varchar(10),
    "AUFTRAG_NL" varchar(100),
    "KZL_SG_ID" varchar(20),
    "KZL_SG_NR" varchar(10),
    "AUFTRAG_SACHGEBIET" varchar(100),
    "KZL_KST_ID" varchar(20),
    "KZL_KST_NR" varchar(10),
    "AUFTRAG_KST" varchar(100),
    "RA_AKTEN_NR" varchar(20),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_AUFTRAGSAKTE" (
    "AUFTRAG_NR" varchar(100),
    "AUFTRAG_BEZ" varchar(100),
    "MANDANT_NR" varchar(10),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_BELEG_ART" (
    "BELEG_ART_ID" integer,
    "BELEG_ART_BEZ" varchar(100),
    "MANDANT_NR" varchar(10),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_BELEG_STATUS" (
    "BELEG_STATUS_ID" integer,
    "BELEG_STATUS_BEZ" varchar(100),
    "BELEG_STATUS_KONTEXT" varchar(100),
    "BELEG_STATUS_KOLI" integer,
    "BELEG_STATUS_STANDARD" smallint,
    "BELEG_STATUS_REIHENFOLGE" integer,
    "BELEG_STATUS_NICHTEDITIERBAR" smallint,
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_BETREFF_EXT" (
    "BETREFF_EXT" varchar(255),
    "WI_BEZ" varchar(255),
    "FORMATREGEL" varchar(100),
    "HANDAKTE_CHECK" smallint,
    "ARP_BEREICH_ID" integer,
    "ARP_BEREICH_BEZ" varchar(100),
    "ARP_ORDNER_ID" integer,
    "ARP_ORDNER_BEZ" varchar(100),
    "ARP_REGISTER_ID" integer,
    "ARP_REGISTER_BEZ" varchar(100),
    "PA_DOKUART_NR" integer,
    "PA_DOKUART_BEZ" varchar(100),
    "PA_EMPFAENGER_BEZ" varchar(100),
    "PA_STATUS" varchar(100),
    "PE_DOKUART_NR" integer,
    "PE_DOKUART_BEZ" varchar(100),
    "PE_ABSENDER_BEZ" varchar(100),
    "PE_STATUS" varchar(100),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_BO_DOKU_STATUS" (
    "DOKU_STATUS_ID" integer,
    "DOKU_STATUS_BEZ" varchar(100),
    "DOKU_STATUS_KONTEXT" varchar(100),
    "DOKU_STATUS_KOLI" integer,
    "DOKU_STATUS_STANDARD" smallint,
    "DOKU_STATUS_REIHENFOLGE" integer,
    "DOKU_STATUS_NICHTEDITIERBAR" smallint,
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_DEBKRED" (
    "DEBKRED_ID" integer,
    "DEBKRED_NR" varchar(100),
    "DEBKRED_BEZ" varchar(100),
    "DEBKRED_MANDANTNR" varchar(100),
    "DEBKRED_ORT" varchar(100),
    "DEBKRED_PLZ" varchar(100),
    "DEBKRED_STR" varchar(100),
    "DEBKRED_VERANTW" varchar(100),
    "DEBKRED_ABW_NR" varchar(100),
    "DEBKRED_SATZART" varchar(100),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer
);

-- The booking assistant's account assignments of the business partners of a company (Mandant),
-- found by the tax number or VAT id of an invoice's seller: the partner's account (DEBKRED_NR) and
-- the impersonal account, cost centre (KOST1) and cost unit (KOST2) booked for it.
CREATE TABLE dbo."N_BA_KONTIERUNG" (
    "BA_MANDANT_NR" varchar(10),
    "BA_STEUERNR" varchar(20),
    "BA_USTID" varchar(20),
    "BA_KONTO" varchar(100),
    "BA_SACHKONTO" varchar(100),
    "BA_KOST1" varchar(100),
    "BA_KOST2" varchar(100),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer
);

CREATE TABLE dbo."N_DOKU_STATUS" (
    "DOKU_STATUS_ID" integer,
    "DOKU_STATUS_BEZ" varchar(100),
    "DOKU_STATUS_KONTEXT" varchar(100),
    "DOKU_STATUS_KOLI" integer,
    "DOKU_STATUS_STANDARD" smallint,
    "DOKU_STATUS_REIHENFOLGE" integer,
    "DOKU_STATUS_NICHTEDITIERBAR" smallint,
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_KONTO_SKIL" (
    "KONTO_ID" integer,
    "KONTO_NR" varchar(100),
    "KONTO_BEZ" varchar(100),
    "KONTO_ART" varchar(100),
    "KONTO_MANDANT_NR" varchar(100),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer
);

CREATE TABLE dbo."N_KOST1" (
    "KOST_ID" integer,
    "KOST_NR" varchar(100),
    "KOST_KURZBEZ" varchar(100),
    "KOST_LANGBEZ" varchar(100),
    "KOST_MANDANTNR" varchar(100),
    "KOST_WJ" varchar(100),
    "KOST_TYP" varchar(100),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer
);

CREATE TABLE dbo."N_KOST2" (
    "KOST_ID" integer,
    "KOST_NR" varchar(100),
    "KOST_KURZBEZ" varchar(100),
    "KOST_LANGBEZ" varchar(100),
    "KOST_MANDANTNR" varchar(100),
    "KOST_WJ" varchar(100),
    "KOST_TYP" varchar(100),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer
);

CREATE TABLE dbo."N_KZL_KST" (
    "KZL_KST_ID" varchar(20),
    "KZL_KST_NR" varchar(10),
    "KZL_KST_BEZ" varchar(100),
    "KZL_KST_ACL" varchar(100),
    "KZL_KST_GUID" varchar(128),
    "KZL_UNT_LINK" integer,
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_KZL_NL" (
    "KZL_NL_ID" varchar(20),
    "KZL_NL_NR" varchar(10),
    "KZL_NL_BEZ" varchar(100),
    "KZL_NL_ACL" varchar(100),
    "KZL_NL_GUID" varchar(128),
    "KZL_UNT_LINK" integer,
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_KZL_SACHGEBIET" (
    "KZL_SG_ID" varchar(20),
    "KZL_SG_NR" varchar(10),
    "KZL_SG_BEZ" varchar(100),
    "KZL_SG_ACL" varchar(100),
    "KZL_SG_GUID" varchar(128),
    "KZL_UNT_LINK" integer,
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_KZL_UNTERNEHMEN" (
    "KZL_UNT_ID" integer,
    "KZL_UNT_NR" varchar(10),
    "KZL_UNT_BEZ" varchar(100),
    "KZL_UNT_HKZ" smallint,
    "KZL_UNT_ACL" varchar(100),
    "KZL_UNT_GUID" varchar(128),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_MANDANT" (
    "MANDANT_ID" varchar(10),
    "MANDANT_NR" varchar(10),
    "MANDANT_BEZ" varchar(100),
    "MANDANT_GRUPPE" varchar(100),
    "MANDANT_ACL" varchar(100),
    "MANDANT_GUID" varchar(128),
    "MANDANT_STATUS" varchar(10),
    "MANDANT_STR" varchar(100),
    "MANDANT_PLZ" varchar(10),
    "MANDANT_ORT" varchar(100),
    "MANDANT_EMAIL" varchar(100),
    "MANDANT_FAX" varchar(100),
    "MANDANT_STEUER" varchar(20),
    "MANDANT_VERANTW" varchar(100),
    "MANDANT_V_ABSCHLUSS" varchar(100),
    "MANDANT_V_ANLAGEN" varchar(100),
    "MANDANT_V_BESCHEID" varchar(100),
    "MANDANT_V_BW_BER" varchar(100),
    "MANDANT_V_FIBU" varchar(100),
    "MANDANT_V_LOHN" varchar(100),
    "MANDANT_V_NOTARIAT" varchar(100),
    "MANDANT_V_RECHT_BER" varchar(100),
    "MANDANT_V_STEUERN" varchar(100),
    "MANDANT_V_STE_BER" varchar(100),
    "MANDANT_V_WP" varchar(100),
    "MANDANT_PARTNER_ID" integer,
    "MANDANT_PARTNER_NR" integer,
    "MANDANT_PARTNER_NAME" varchar(100),
    "MANDANT_UNTERNEHMEN" varchar(100),
    "MANDANT_NL" varchar(100),
    "KZL_UNT_ID" integer,
    "KZL_UNT_NR" varchar(10),
    "KZL_NL_ID" varchar(20),
    "KZL_NL_NR" varchar(10),
    "KZL_SG_ID" varchar(20),
    "KZL_SG_NR" varchar(10),
    "KZL_SG_BEZ" varchar(100),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_MANDANT_GRUPPE" (
    "MANDANT_GRUPPE" varchar(100),
    "MANDANT_GRUPPE_ACL" varchar(100),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_OBJEKT_01" (
    "OBJEKT_01_ID" varchar(100),
    "OBJEKT_01_BEZ" varchar(100),
    "MANDANT_ID" varchar(10),
    "MANDANT_NR" varchar(10),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_OBJEKT_02" (
    "OBJEKT_02_ID" varchar(100),
    "OBJEKT_02_BEZ" varchar(100),
    "MANDANT_ID" varchar(10),
    "MANDANT_NR" varchar(10),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_OBJEKT_03" (
    "OBJEKT_03_ID" varchar(100),
    "OBJEKT_03_BEZ" varchar(100),
    "MANDANT_ID" varchar(10),
    "MANDANT_NR" varchar(10),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_PA_ART" (
    "PA_ART_BEZ" varchar(100),
    "PA_ART_AKTIV" smallint,
    "PA_ART_GUID" varchar(128),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_PA_DOKUART" (
    "PA_DOKUART_NR" integer,
    "PA_DOKUART_BEZ" varchar(100),
    "PA_DOKUART_GUID" varchar(128),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_PERSONAL" (
    "PERSONAL_NR" integer,
    "PERSONAL_NAME" varchar(100),
    "PERSONAL_GUID" varchar(128),
    "PERSONAL_GEBURT" timestamp(3),
    "PERSONAL_EINTRITT" timestamp(3),
    "PERSONAL_AUSTRITT" timestamp(3),
    "MANDANT_ID" varchar(10),
    "MANDANT_NR" varchar(10),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_PE_ART" (
    "PE_ART_BEZ" varchar(100),
    "PE_ART_AKTIV" smallint,
    "PE_ART_GUID" varchar(128),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_PE_DOKUART" (
    "PE_DOKUART_NR" integer,
    "PE_DOKUART_BEZ" varchar(100),
    "PE_DOKUART_FRI_CHECK" smallint,
    "PE_DOKUART_GUID" varchar(128),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_PROJEKT" (
    "PROJEKT_NR" varchar(100),
    "PROJEKT_BEZ" varchar(100),
    "PROJEKT_GUID" varchar(128),
    "MANDANT_GUID" varchar(128),
    "MANDANT_ID" varchar(10),
    "MANDANT_NR" varchar(10),
    "DEBKRED_NR" varchar(100),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_RA_GER_AZ" (
    "RA_AKTEN_NR_GER_AZ" varchar(64),
    "RA_AKTEN_NR" varchar(20),
    "RA_GER_AZ" varchar(100),
    "RA_GER_AZ_GUID" varchar(128),
    "RA_RUBRUM" varchar(100),
    "RA_REGISTER_NR" varchar(16),
    "RA_AKTEN_LFD_NR" integer,
    "RA_AKTEN_JAHR" integer,
    "RA_AKTEN_STANDORT" integer,
    "RA_AKTEN_U_STANDORT" integer,
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_RA_REFERAT" (
    "RA_REFERAT_NR" integer,
    "RA_REFERAT" varchar(100),
    "RA_REFERAT_GUID" varchar(128),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_VERTRAGS_STATUS" (
    "VERTRAGS_STATUS" varchar(100),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer
);

CREATE TABLE dbo."N_VORGANG" (
    "VORGANG_NR" varchar(100),
    "VORGANG_BEZ" varchar(100),
    "MANDANT_ID" varchar(10),
    "MANDANT_NR" varchar(10),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

-- The reference data of the chambers and associations that their index mask offers (the columns
-- are named as the archive's fields that filing writes).
CREATE TABLE dbo."N_AKTENZEICHEN" (
    "AKTENZEICHEN" varchar(100),
    "AZ_BEZEICHNUNG" varchar(100),
    "AZ_BEREICHNR" varchar(20),
    "AZ_BEREICH" varchar(100),
    "AZ_ZUSATZ" varchar(100),
    "AZ_JAHR" varchar(4),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_EREIGNIS" (
    "EREIGNIS_ID" integer,
    "EREIGNIS_KUERZEL" varchar(20),
    "EREIGNIS_BEZ" varchar(100),
    "EREIGNIS_JAHR" varchar(4),
    "EREIGNIS_GREMIUM" varchar(100),
    "EREIGNIS_TYP" varchar(100),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_LEHRGANG" (
    "LEHRGANG_SCHLUESSEL" varchar(40),
    "LEHRGANG_ID" varchar(20),
    "LEHRGANG_JAHR" varchar(4),
    "LEHRGANG_KURZNAME" varchar(100),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_PERSON" (
    "PERSON_ID" varchar(40),
    "PERSON_KENNUMMER" varchar(20),
    "PERSON_KURZNAME" varchar(100),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_PRIORITAET" (
    "PRIORITAET_ID" integer,
    "PRIORITAET_BEZ" varchar(100),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."N_FUNDSTELLE" (
    "FUNDSTELLE_ID" integer,
    "FUNDSTELLE_BEZ" varchar(100),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."I_ARCHIV" (
    "XXSYSID" integer,
    "XHDOC" varchar(100),
    "XXFLAGS" integer,
    "UNIQUE_DOK_ID" varchar(40),
    "DOKU_NR" integer,
    "DOKU_DATUM" timestamp(3),
    "DOKU_STATUS" varchar(100),
    "DOKU_ACL" varchar(100),
    "BETREFF" varchar(255),
    "BEMERKUNG" varchar(255),
    "WI_BEZ" varchar(255),
    "ARP_BEREICH_ID" integer,
    "ARP_BEREICH_BEZ" varchar(100),
    "ARP_ORDNER_ID" integer,
    "ARP_ORDNER_BEZ" varchar(100),
    "ARP_REGISTER_ID" integer,
    "ARP_REGISTER_BEZ" varchar(100),
    "ARP_FACH_BEZ" varchar(100),
    "MANDANT_ID" varchar(10),
    "MANDANT_NR" varchar(10),
    "MANDANT_BEZ" varchar(100),
    "MANDANT_GRUPPE" varchar(100),
    "KZL_UNT_ID" integer,
    "KZL_UNT_NR" varchar(10),
    "KZL_UNTERNEHMEN_BEZ" varchar(100),
    "KZL_NL_ID" varchar(20),
    "KZL_NL_NR" varchar(10),
    "KZL_NL_BEZ" varchar(100),
    "KZL_SG_ID" varchar(20),
    "KZL_SG_NR" varchar(10),
    "KZL_SACHGEBIET_BEZ" varchar(100),
    "KZL_KST_ID" varchar(20),
    "KZL_KST_NR" varchar(10),
    "KZL_KST_BEZ" varchar(100),
    "AUFTRAG_AJ_NR" varchar(15),
    "AUFTRAG_BEZ" varchar(100),
    "RA_AKTEN_NR" varchar(20),
    "RA_RUBRUM" varchar(100),
    "RA_AZ" varchar(100),
    "RA_REFERAT" varchar(100),
    "RA_AKTEN_GUID" varchar(128),
    "RA_PROJEKT_NR" varchar(40),
    "RA_PARTNER" varchar(100),
    "RA_SB" varchar(100),
    "RA_SB_NR" integer,
    "PERSONAL_NR" integer,
    "PERSONAL_NAME" varchar(100),
    "SYSDOCTYPES" integer,
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."I_BELEG" (
    "XXSYSID" integer,
    "XHDOC" varchar(100),
    "XXFLAGS" integer,
    "UNIQUE_DOK_ID" varchar(40),
    "BELEG_NR" integer,
    "BELEG_DATUM" timestamp(3),
    "BELEG_STATUS" varchar(100),
    "BELEG_ART" varchar(100),
    "BUCHUNGSTEXT" varchar(255),
    "BEMERKUNG" varchar(255),
    "DOKU_ACL" varchar(100),
    "MANDANT_ID" varchar(10),
    "MANDANT_NR" varchar(10),
    "MANDANT_BEZ" varchar(100),
    "MANDANT_GRUPPE" varchar(100),
    "SYSDOCTYPES" integer,
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."I_KAMMER" (
    "XXSYSID" integer,
    "XHDOC" varchar(100),
    "XXFLAGS" integer,
    "UNIQUE_DOK_ID" varchar(40),
    "DOKU_NR" integer,
    "DOKU_DATUM" timestamp(3),
    "DOKU_STATUS" varchar(100),
    "DOKU_ACL" varchar(100),
    "BETREFF" varchar(255),
    "BEMERKUNG" varchar(255),
    "WI_BEZ" varchar(255),
    "ARP_BEREICH_ID" integer,
    "ARP_BEREICH_BEZ" varchar(100),
    "ARP_ORDNER_ID" integer,
    "ARP_ORDNER_BEZ" varchar(100),
    "ARP_REGISTER_ID" integer,
    "ARP_REGISTER_BEZ" varchar(100),
    "ARP_FACH_BEZ" varchar(100),
    "MANDANT_ID" varchar(10),
    "MANDANT_NR" varchar(10),
    "MANDANT_BEZ" varchar(100),
    "MANDANT_GRUPPE" varchar(100),
    "PRIORITAET" varchar(100),
    "SYSDOCTYPES" integer,
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."SYS_TORDEREL" (
    "TORDEREL_VERSION" varchar(100),
    "BUILD" varchar(100),
    "SCHEME" varchar(100),
    "FACH" varchar(100),
    "STAMMDATEN" varchar(100),
    "DDMA_ABLAGEMASKE" varchar(100),
    "FUB_POSTAUS_CHECK" smallint,
    "FUB_POSTEIN_CHECK" smallint,
    "FUB_PA_MUSS_CHECK" smallint,
    "FUB_PE_MUSS_CHECK" smallint,
    "PA_READONLY_CHECK" smallint,
    "PA_ZENTRAL_CHECK" smallint,
    "STANDARD_UNTERNEHMEN" integer,
    "STANDARD_NL" varchar(100),
    "STANDARD_SACHGEBIET" varchar(100),
    "STANDARD_KST" varchar(100),
    "ORDER_MA" varchar(100),
    "PHX_UEBERNAHME_DATUM" timestamp(3),
    "PH_MANDANT_ID" varchar(10),
    "PH_MANDANT_NR" varchar(10),
    "PH_MANDANT_BEZ" varchar(100),
    "PH_AUFTRAG_AJ_NR" varchar(15),
    "PH_AUFTRAG_BEZ" varchar(100),
    "FREMDAKTEN" smallint,
    "COPYGERBEZEICHNUNG1" smallint,
    "MOBILE_EXTENSION" smallint,
    "GUID_ID_ABGLEICH" smallint,
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer
);

CREATE TABLE dbo."XREVISE" (
    "DOCROWID" varchar(44),
    "XDEST" varchar(100),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."XSACL" (
    "ACLNAME" varchar(100),
    "DESCRIPTION" varchar(255),
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer
);

CREATE TABLE dbo."XSUSR_Schema" (
    "ID" integer,
    "ANMELDENAME" varchar(100),
    "KURZNAME" varchar(100),
    "LANGNAME" varchar(100),
    "VOLLNAME" varchar(100),
    "VORNAME" varchar(100),
    "EMAIL" varchar(100),
    "PNR" varchar(100),
    "NUKO" smallint,
    "NUKO_KUERZEL" varchar(100),
    "NUKO_NACHNAME" varchar(100),
    "NUKO_VORNAME" varchar(100),
    "USER_STATUS" integer,
    "SYSTIMESTAMP" timestamp(3),
    "SYSMODIFYUSER" varchar(50),
    "SYSINDEXSTATE" integer,
    "SYSROWID" varchar(44)
);

CREATE TABLE dbo."DATAQUALITYINFO" (
    "CHANGEKEY" varchar(50),
    "STATE" integer,
    "MESSAGE" varchar(4000),
    "MODIFYUSERID" integer,
    "MODIFYDATE" timestamp(3),
    "DDCNAME" varchar(50),
    "PLUGINID" integer,
    "XXSYSID" integer,
    "OLDVALUES" varchar(8000),
    "NEWVALUES" varchar(8000)
);

CREATE TABLE dbo."I_ARCHIVSysACLUserList" (
    "MULTISYSID" integer NOT NULL,
    "MULTIVAL" integer NOT NULL
);

CREATE TABLE dbo."I_BELEGSysACLUserList" (
    "MULTISYSID" integer NOT NULL,
    "MULTIVAL" integer NOT NULL
);

CREATE TABLE dbo."I_KAMMERSysACLUserList" (
    "MULTISYSID" integer NOT NULL,
    "MULTIVAL" integer NOT NULL
);

-- A new GUID for each reading (functions may not call NEWID() themselves).
CREATE VIEW torderel.v_dms_GetNewGUID AS
    SELECT upper(CAST(gen_random_uuid() AS text)) AS new_id;

-- A 10-character id made from the given GUID.
CREATE FUNCTION torderel.fn_dms_GenerateId(guid text) RETURNS varchar(10)
    LANGUAGE sql IMMUTABLE AS
$$ SELECT CAST(upper(left(replace(guid, '-', ''), 10)) AS varchar(10)) $$;

-- A 10-character client id that no client in N_MANDANT has yet.
CREATE FUNCTION torderel.fn_dms_GenerateId_MandantID() RETURNS varchar(10)
    LANGUAGE plpgsql VOLATILE AS
$$
DECLARE
    new_id varchar(10);
BEGIN
    LOOP
        new_id := torderel.fn_dms_GenerateId((SELECT v.new_id FROM torderel.v_dms_GetNewGUID v));
        EXIT WHEN NOT EXISTS (SELECT 1 FROM dbo."N_MANDANT" WHERE "MANDANT_ID" = new_id);
    END LOOP;
    RETURN new_id;
END
$$;

-- The next free company id: one above the highest in N_KZL_UNTERNEHMEN.
CREATE FUNCTION torderel.fn_dms_GetNextFree_KZL_UNT_ID() RETURNS integer
    LANGUAGE sql VOLATILE AS
$$ SELECT COALESCE(MAX("KZL_UNT_ID"), 0) + 1 FROM dbo."N_KZL_UNTERNEHMEN" $$;

-- The next free area, folder and register ids (returned as the procedure's return value).
CREATE FUNCTION torderel.p_dms_GetNextFreeARP_BEREICH_ID() RETURNS integer
    LANGUAGE sql VOLATILE AS
$$ SELECT COALESCE(MAX("ARP_BEREICH_ID"), 0) + 1 FROM dbo."N_ARP_BEREICH" $$;

CREATE FUNCTION torderel.p_dms_GetNextFreeARP_ORDNER_ID() RETURNS integer
    LANGUAGE sql VOLATILE AS
$$ SELECT COALESCE(MAX("ARP_ORDNER_ID"), 0) + 1 FROM dbo."N_ARP_ORDNER" $$;

CREATE FUNCTION torderel.p_dms_GetNextFreeARP_REGISTER_ID() RETURNS integer
    LANGUAGE sql VOLATILE AS
$$ SELECT COALESCE(MAX("ARP_REGISTER_ID"), 0) + 1 FROM dbo."N_ARP_REGISTER" $$;

-- Removes the rows of a table whose value in the given column another row already has, keeping
-- the first stored row of each value. Returns 0 (success).
CREATE FUNCTION torderel.p_dms_DeleteDuplicates(table_name text, column_name text) RETURNS integer
    LANGUAGE plpgsql VOLATILE AS
$$
BEGIN
    EXECUTE format('DELETE FROM dbo.%1$I t WHERE t.%2$I IS NOT NULL AND EXISTS '
        || '(SELECT 1 FROM dbo.%1$I o WHERE o.%2$I = t.%2$I AND o.ctid < t.ctid)', table_name, column_name);
    RETURN 0;
END
$$;
