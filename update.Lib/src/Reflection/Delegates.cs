namespace update.Lib.Reflection
{
    /// <summary>
    /// Creates an instance from its constructor arguments.
    /// </summary>
    public delegate object InstanceCreator(params object[] args);

    /// <summary>
    /// Creates an instance of <typeparamref name="T"/> from its constructor arguments.
    /// </summary>
    public delegate T InstanceCreator<out T>(params object[] args);
}

namespace update.Lib
{
    public delegate object GetPropertyAction(object instance);

    public delegate void SetPropertyAction(object instance, object value);

    /// <summary>
    /// Sets a member on an instance passed by reference, so a boxed value type is updated in place.
    /// </summary>
    public delegate void ByRefSetPropertyAction(ref object instance, object value);

    public delegate void ByRefSetPropertyAction<T>(ref T instance, object value);
}
