/*
 * Contract for a disposable waiting display shown over a parent control, with changeable text.
 */
using System;
using System.Windows.Forms;

namespace PeldeRel.Configuration.Interface.Waiting {
	public interface IWaiting : IDisposable {
		string Text { get; set; }

		void Show(Control parent);
		void Show(Control parent, string initialText);

		void Close();
	}
}
