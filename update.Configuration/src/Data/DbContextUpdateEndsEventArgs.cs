using System;

namespace update.Configuration.Data {
	internal class DbContextUpdateEndsEventArgs : EventArgs {
		/// <summary>
		/// Is true if the default context update logic shall be skipped.
		/// </summary>
		public bool Canceled { get; set; }
	}
}
