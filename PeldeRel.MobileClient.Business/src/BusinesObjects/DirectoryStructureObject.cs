/*
 * Holds one TreeNode as DocumentStructureList; the property gets and sets its field without checks
 * and stays null until assigned.
 */
using System.Windows.Forms;

namespace PeldeRel.MobileClient.Business.BusinesObjects
{
    /// <summary>
    /// Class DirectoryStructureObject
    /// </summary>

    public class DirectoryStructureObject
    {
        private TreeNode _documentStructureList;
        public DirectoryStructureObject()
        {
            //Empty
        }

        public TreeNode DocumentStructureList
        {
            get => _documentStructureList;
            set => _documentStructureList = value;
        }
    }
}
