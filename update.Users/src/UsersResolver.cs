using update.Users.Interfaces;
using Ninject;

namespace update.Users
{
    /// <summary>
    /// helper class, responsible to resolve all dependencies within this assembly
    /// based on the UsersModule defined in this assembly
    /// </summary>
    internal static class UsersResolver
    {
        /// <summary>
        /// indicates whether the resolver is ready to use
        /// sets the state via initialize method and is False on start
        /// </summary>
        static bool IsReady { get; set; }

        /// <summary>
        /// initializes internal ninject kernel to default
        /// </summary>
        public static void Initialize()
        {
            // The guard keeps the module from loading twice. Duplicate bindings would make Get
            // ambiguous and throw.
            if (IsReady) return;

            _kernel.Load(new UsersModule());

            IsReady = true;
        }


        /// <summary>
        /// gets the internal ninject kernel
        /// </summary>
        internal static IKernel Kernel
        {
            get { return _kernel; }
        }


        /// <summary>
        /// gets the instance for the given type
        /// </summary>
        /// <typeparam name="T">type to create/get</typeparam>
        /// <returns>instance defined for the given type</returns>
        public static T Get<T>()
        {
            // Initialization is lazy, so callers never need to call Initialize first.
            if (!IsReady)
                Initialize();

            return _kernel.Get<T>();
        }


        /// <summary>
        /// One kernel serves the whole process, and singleton instances live as long as it does.
        /// </summary>
        private static readonly StandardKernel _kernel = new StandardKernel();
    }
}
