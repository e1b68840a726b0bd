/*
 * Registers the Ninject bindings that UsersResolver loads once into its kernel, mapping each
 * requested interface to a concrete class. Bindings without a scope create a new instance on every
 * resolve. Those marked InSingletonScope are shared for the kernel's life, so tools and wrappers
 * keep one instance across all calls.
 */
using Ninject.Modules;
using System.Xml;

using update.Lib.Cryptography;
using update.Lib.Logging.Formatters;
using update.Lib.Logging.Writers;
using update.Users.Interfaces;
using update.Users.Model;
using update.Users.Presenters;
using update.Users.Views;
using update.Users.Wrappers;

namespace update.Users
{
    /// <summary>
    /// class responsible to bind Interfaces in this assembly to types
    /// </summary>
    internal class UsersModule : NinjectModule
    {
        /// <summary>
        /// Self-bindings let concrete classes such as the application and the log writers be
        /// resolved with their own constructor dependencies injected.
        /// </summary>
        public override void Load()
        {
            // application
            Bind<UsersApplication>().ToSelf();

            // presenters
            Bind<IUserDetailsPresenter>().To<UserDetailsPresenter>();
            Bind<IUsersPresenter>().To<UsersPresenter>();

            // views
            Bind<IUsersView>().To<UsersForm>();
            // Views are transient, so each resolve builds a new form instance rather than reusing
            // a closed one.
            Bind<IUserDetailsView>().To<UserDetailsForm>();


            // models
            Bind<IUser>().To<User>();
            Bind<IUsersFile>().To<UsersFile>();
            Bind<IUsersTools>().To<UsersTools>().InSingletonScope();

            // wrappers
            Bind<IUsersCommandLineOptions>().To<UsersCommandLineOptions>();
            Bind<IApplicationSettings>().To<ApplicationSettings>().InSingletonScope();
            Bind<ICultureAwareMessageBox>().To<CultureAwareMessageBox>().InSingletonScope();
            Bind<IFileHelper>().To<FileHelper>().InSingletonScope();
            Bind<INativeMethods>().To<NativeMethods>().InSingletonScope();
            Bind<ILogExtensions>().To<LogExtensionsWrapper>().InSingletonScope();
            Bind<IEncryptedXmlTools>().To<EncryptedXmlToolsWrapper>().InSingletonScope();

            // from dependencies
            Bind<XmlDocument>().ToSelf();
            // The XML commands stay transient, so each resolve gets a fresh command object.
            Bind<EncryptXmlCommand>().ToSelf();
            Bind<DecryptXmlCommand>().ToSelf();
            Bind<LogEntryFormatter>().ToSelf();
            Bind<ConsoleLogWriter>().ToSelf();
            Bind<ConsoleLogFormatter>().ToSelf();
        }
    }
}
