/*
 * Reads the export options from the program's arguments once, at construction. Value options keep
 * the text given for them, or null when absent. Switch options become true whenever the option is
 * present at all. Only Dokorg, Dms and Settings can be changed afterwards.
 */
using TORDEREL.DMS.Base;
namespace ExportClient
{
	public class CommandLine
	{
		public CommandLine(string[] args)
		{
			Arguments arguments = new Arguments(args);
			_guidList = arguments["guidlist"];
			_path = arguments["path"];
			_description = arguments["description"];
			_consultantNumber = arguments["consultantNumber"];
			_clientNumber = arguments["clientNumber"];
			_clientName = arguments["clientName"];
			// A switch counts as set whenever Arguments returns any non-null value for it, so the
			// text given with it is ignored and only its presence matters.
			_compress = (arguments["compress"] != null) ? true : false;
			_showInExplorer = (arguments["showInExplorer"] != null) ? true : false;
			_archiveName = arguments["archiveName"];
			_custom = (arguments["custom"] != null) ? true : false;
			_query = (arguments["query"] != null) ? true : false;
			_dms = (arguments["dms"] != null) ? true : false;
			_dokorg = (arguments["dokorg"] != null) ? true : false;
			_settings = arguments["settings"];
		}

		private readonly string _guidList ;
		public string GuidList
		{
			get	{ return _guidList ; }
		}

		private readonly string _path ;
		public string Path
		{
			get	{ return _path ; }
		}

		private readonly string _description ;
		public string Description
		{
			get	{ return _description ; }
		}

		private readonly string _consultantNumber ;
		public string ConsultantNumber
		{
			get	{ return _consultantNumber ; }
		}

		private readonly string _clientNumber ;
		public string ClientNumber
		{
			get	{ return _clientNumber ; }
		}

		private readonly string _clientName ;
		public string ClientName
		{
			get	{ return _clientName ; }
		}

		private readonly bool _compress ;
		public bool Compress
		{
			get	{ return _compress ; }
		}

		private readonly bool _showInExplorer ;
		public bool ShowInExplorer
		{
			get	{ return _showInExplorer ; }
		}

		private readonly string _archiveName ;
		public string ArchiveName
		{
			get { return _archiveName ; }
		}

		private readonly bool _custom ;
		public bool Custom
		{
			get { return _custom ; }
		}

		private readonly bool _query ;
		public bool Query
		{
			get { return _query ; }
		}

		/// <summary>
		/// Unlike the fields above, Dokorg, Dms and Settings have setters, so they can be
		/// overridden after parsing.
		/// </summary>
		private bool _dokorg ;
		public bool Dokorg
		{
			get { return _dokorg ; }
			set { _dokorg = value ; }
		}

		private bool _dms ;
		public bool Dms
		{
			get { return _dms ; }
			set { _dms = value ; }
		}

		private string _settings ;
		public string Settings
		{
			get { return _settings ; }
			set { _settings = value ; }
		}
	}
}
