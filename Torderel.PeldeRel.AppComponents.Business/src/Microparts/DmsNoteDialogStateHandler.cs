/*
 * Holds the texts and mode of a note dialog as plain settable values; Mode never yields None, and
 * Reset empties everything except ResultingNoteText.
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.AppComponents.Interfaces;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;

namespace Torderel.PeldeRel.AppComponents.Business.Microparts
{
	[Service(typeof(IDmsNoteDialogStateHandler))]
	public sealed class DmsNoteDialogStateHandler : DmsBaseMicropartService, IDmsNoteDialogStateHandler
	{
		#region constant
		private const NoteDialogMode DefaultMode = NoteDialogMode.ModifyExisting;
		#endregion

		#region properties
		private NoteDialogMode _noteDialogMode = NoteDialogMode.None;
		public string OriginalNoteText { get; set; }
		public string ModifyStamp { get; set; }
		public NoteDialogMode Mode
		{
			get
			{
				// None means unset and is replaced lazily by DefaultMode, so a fresh or reset
				// handler reports ModifyExisting.
				if (_noteDialogMode == NoteDialogMode.None)
				{
					_noteDialogMode = DefaultMode;
				}

				return _noteDialogMode;
			}
			set
			{
				// Compares against the field, not the getter: after Reset the field is None, so
				// assigning None is ignored, yet the getter still yields the default.
				if (_noteDialogMode != value)
				{
					// validate mode-value!
					if (Enum.IsDefined(typeof(NoteDialogMode), (int)value))
					{
						_noteDialogMode = value;
					}
					else
					{
						// A value not defined in NoteDialogMode, such as an arbitrary int cast to
						// the enum, falls back to DefaultMode.
						_noteDialogMode = DefaultMode;
					}
					// An explicit None is replaced as well, so after a set the stored mode is
					// never None.
					if (_noteDialogMode == NoteDialogMode.None)
					{
						_noteDialogMode = DefaultMode;
					}
				}
				
			}
		}
		public string Subject { get; set; }
		public string Number { get; set; }
		public string ResultingNoteText { get; set; }
		#endregion

		public void Reset()
		{
			_noteDialogMode = NoteDialogMode.None;
			ModifyStamp = null;
			Number = null;
			Subject = null;
			OriginalNoteText = null;
		}
	}
}
