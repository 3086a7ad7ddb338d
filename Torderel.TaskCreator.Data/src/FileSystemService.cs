/*
 * Reads text files, checks folders, and resolves component paths against the suite's program
 * folder. A path counts as a component when it contains "k000" in any letter case.
 * GetKomponentPath prefixes such a path with the PROGRAMM folder that sits beside the system path
 * from DmsConfigDb. GetAppPathForComponent cuts such a path back so it starts at its last matching
 * segment. A missing file or system folder raises the data-layer exceptions.
 */
using Torderel.Framework.PlugInModel;
using Torderel.TaskCreator.Data.Exceptions;
using Torderel.TaskCreator.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.TaskCreator.Data
{
    [Service(typeof(IFileSystemService))]
    public class FileSystemService : IFileSystemService
    {
        public string GetFileContentText(string path)
        {
            if (File.Exists(path))
            {
                return File.ReadAllText(path);
            }
            else
            {
                throw new FileNotExistsException("File not exists: " + path);
            }
        }

        public string GetKomponentPath(string actionPath)
        {
            string komponentPath;
            // Example: "K0001\App.exe" lowercases to contain "k000", so it is combined with the
            // program folder; any other path is returned as given.
            if (actionPath.ToLower().Contains("k000"))
			{
                komponentPath = Path.Combine(GetAbsolutPathForTorderelKomponents(), actionPath);
            }
            else
			{
                komponentPath = actionPath;
            }

            return komponentPath;
        }

	    public string GetAbsolutPathForTorderelKomponents()
	    {
	        var torderelSystemPath = DmsConfigDb.GetTorderelSystemPath();
	        if (!Directory.Exists(torderelSystemPath))
	        {
	            throw new TorderelSystemPathNotExistsException("Directory not found: "+torderelSystemPath);
	        }
	        var directoryInfo = new DirectoryInfo(torderelSystemPath);
	        // The program folder is a sibling of the system folder, so C:\Suite\SYSTEM gives
	        // C:\Suite\PROGRAMM.
	        var programmDirectoryInfo = new DirectoryInfo(directoryInfo.Parent.FullName + "\\PROGRAMM");
	        return programmDirectoryInfo.FullName;
        }

        public string GetAppPathForComponent(string path)
        {
		    var appPath = "";

            List<string> pathComponents = path.Split('\\').ToList();

            List<String> taskFolders = pathComponents.Where(x => x.ToLower().Contains("k000")).Select(y => y).ToList(); 

            if (taskFolders.Count > 0)
            {
                // The loop starts at the last k000 segment and rejoins every segment from there
                // with backslashes, so C:\A\K0001\Bin\App.exe becomes K0001\Bin\App.exe.
                for (int i = pathComponents.LastIndexOf(taskFolders[taskFolders.Count - 1]);
                    i < pathComponents.Count;
                    i++)
                {
                    // Only the final segment is appended without a trailing separator.
                    if (i < pathComponents.Count - 1)
                    {
                        appPath = appPath + pathComponents[i] + "\\";    
                    }
                    else
                    {
                        appPath += pathComponents[i];
                    }
                    
                }

                path = appPath;
            }
			
            return path;
        }

        public bool CheckDirectoryExists(string directoryPath)
        {
            return Directory.Exists(directoryPath);
        }
    }
}
