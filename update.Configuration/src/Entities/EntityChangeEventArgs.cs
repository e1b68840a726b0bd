using System;
using update.Configuration.Contracts;

namespace update.Configuration.Entities
{
	/// <summary>
	/// Carries one change notification: the user, the database operation and the entity involved.
	/// </summary>
	class EntityChangeEventArgs : EventArgs
	{
		#region Properties

		public string UserName { get; set; }

		/// <summary>
		/// Gets or sets the underlying database operation.
		/// </summary>
		/// <value>The type of database operation, like Insert, Update or Delete.</value>
		public EntityChangeOperation Operation { get; set; }

		/// <summary>
		/// Entity that raised the change notification.
		/// </summary>
		public IEntity Entity { get; set; }

		#endregion
	}
}
