/*
 * Carries a profile's caption, path and type as plain read-write strings. The constructor only
 * assigns them inside a Tracer scope, without validation, and nothing raises change notifications.
 */
using PeldeRel.Notification.Interface;
using Torderel.Framework.Diagnostics;
namespace PeldeRel.Notification.Presentation
{
	public sealed class SettingsProfile : ISettingsProfile
	{

		#region public & internal constructors and destructors
		public SettingsProfile(string caption, string path, string type)
		{
			using (Tracer.TraceMethod(Level.All, caption, path, type))
			{
                this.Caption = caption;
				this.Path = path;
				this.Type = type;
			}
		}
		#endregion

		#region public & internal properties
		public string Caption { get; set; }
		public string Path { get; set; }
		public string Type { get; set; }
		#endregion
	}
}
