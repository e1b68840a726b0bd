/*
 * Resolves types from "type,assembly" strings or from assembly names and paths, and creates
 * instances through reflection, including types that have only non-public constructors. The string
 * overloads split the text, load the assembly with GetAssembly and resolve the type so that a
 * missing type throws. Every CreateInstance overload ends in CreateInstance(Type, args). That
 * method logs any failure under this class's facility and then rethrows it.
 */
namespace update.Lib
{
	using System;
	using System.Globalization;
	using System.IO;
	using System.Reflection;

	using update.Lib.Contracts.Annotations;
	using update.Lib.Logging;

    public static class ActivatorTools
	{
		public static readonly LogFacility LogFacility = new LogFacility("Activator");

        /// <summary>
        /// Gets the type defined in the specified type and assembly string representation (ex. 'type,assembly')
        /// </summary>
        /// <param name="typeAndAssembly"></param>
        /// <returns></returns>
        public static Type GetType(string typeAndAssembly)
        {
            if (typeAndAssembly == null)
            {
                throw new ArgumentNullException("typeAndAssembly");
            }
            if (0 >= typeAndAssembly.Length) 
            {
                throw new ArgumentException("Type must not be empty.", "typeAndAssembly");
            }
            // The text is split at every comma and only the first two pieces are used, so version
            // or culture parts are ignored. The pieces are not trimmed. For example, "A.B,Lib"
            // yields type "A.B" and assembly "Lib".
            var typeAssembly = typeAndAssembly.Split(',');
            if ((typeAssembly == null) || (2 > typeAssembly.Length))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                    "Invalid type '{0}'. expected 'classname,assemblyname'", typeAndAssembly));
            }
            // The overload takes the assembly first, so the split pieces are passed in reverse
            // order.
            return GetType(typeAssembly[1], typeAssembly[0]);
        }

		public static Type GetType(string assemblyName, string typeName)
		{
			// Passing true makes a type that cannot be found throw instead of returning null, so
			// no caller receives a null type.
			return GetAssembly(assemblyName).GetType(typeName, true);
		}

		public static Assembly GetAssembly([NotNull] string assemblyName) 
		{
			if (assemblyName == null)
			{
				throw new ArgumentNullException("assemblyName");
			}
			Assembly assembly;
			//relative via full path
			if (assemblyName.Contains("/") || assemblyName.Contains("\\"))		
			{
				// assemblyName can now either be fully path or relative path
				assemblyName = Environment.ExpandEnvironmentVariables(assemblyName);
				// Environment variables are expanded before the rooted check, so a path that
				// starts with a variable can become absolute. A relative path is resolved against
				// the app domain base directory, not the current working directory.
				if (!Path.IsPathRooted(assemblyName))
				{
					// assemblyName is now relative path 
                    assemblyName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, assemblyName);
				}
                // assemblyName is now fully path.
                assembly = Assembly.LoadFrom(assemblyName);
            }
            else {
			    // It should only be a AssemblyName for the Load to succeed.            
			    assembly = Assembly.Load(assemblyName);    
            }
            return assembly;
		}

		[NotNull]
		public static object CreateInstance([NotNull] Assembly assembly, [NotNull] string type)
		{
			if (assembly == null)
			{
				throw new ArgumentNullException("assembly");
			}
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}
			// When the type text holds its own assembly, the assembly argument is ignored and the
			// type is resolved from the string alone.
			if (0 <= type.IndexOf(',')) 
			{
				return CreateInstance(type);
			}
			return CreateInstance(assembly, type, null);
		}

		[NotNull]
		public static object CreateInstance(string typeAndAssembly) 
		{
			// A null params array means no constructor arguments, so a parameterless constructor
			// is chosen.
			return CreateInstance(typeAndAssembly, null);
		}

		[NotNull]
		public static object CreateInstance(string typeAndAssembly, params object[] args)
		{
			return CreateInstance(GetType(typeAndAssembly), args);
		}

		[NotNull]
		public static object CreateInstance([NotNull] Assembly assembly, string typeName, params object[] args)
		{
			if (assembly == null)
			{
				throw new ArgumentNullException("assembly");
			}
            return CreateInstance(assembly.GetType(typeName, true), args);
		}

		[NotNull]
		public static object CreateInstance([NotNull] Type type, params object[] args)
		{
			try
			{			
				// NonPublic lets private and internal constructors be used. The default binder
				// picks the constructor that matches the runtime types of args.
				return Activator.CreateInstance(
					type, 
					BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.CreateInstance,
					null, 
					args, 
					null);
			}
			catch (Exception error)
			{
                // The bare throw keeps the original stack trace after the failure is logged.
                Log.Current.Error(LogFacility, string.Format(CultureInfo.InvariantCulture, "Failed to load type '{0}'.", type.FullName), error);
			    throw;
			}
		}
    }
}
