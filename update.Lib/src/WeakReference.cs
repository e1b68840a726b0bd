/*
 * A typed wrapper over System.WeakReference. The constructors defer to the base class, and Target
 * casts the base object to T, which gives null once it has been collected.
 */
using System;
using System.Runtime.Serialization;


namespace update.Lib
{
	[Serializable]
	public class WeakReference<T> : WeakReference where T : class
	{
		public WeakReference(T target)
			: base(target)
		{
		}

		public WeakReference(T target, bool trackResurrection)
			: base(target, trackResurrection)
		{
		}


		protected WeakReference(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}


		public new T Target
		{
			get { return (T) base.Target; }
			set { base.Target = value; }
		}
	}
}
