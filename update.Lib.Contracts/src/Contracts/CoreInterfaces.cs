using System;
using System.Collections.Generic;
using System.Reflection;

using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Events;
using update.Lib.Contracts.Export;
using System.Collections;
using SysDiag = System.Diagnostics;
using update.Lib.Contracts.Collections;
using update.Lib.Contracts.Services;

namespace update.Lib.Contracts {
    /// <summary>
    /// Defines methods to clone objects.
    /// </summary>
    /// <typeparam name="T">Type to clone.</typeparam>
    /// <param name="value">The value to clone.</param>
    /// <returns>A copy of value.</returns>
    public delegate T CloneMethod<T>(T value);
    /// <summary>
    /// Defines methods to compare two objects for equality.
    /// </summary>
    /// <typeparam name="T">Type to compare.</typeparam>
    /// <param name="first">The first value.</param>
    /// <param name="second">The second value.</param>
    public delegate bool EqualsPredicate<in T>(T first, T second);
    /// <summary>
    /// Defines methods that create factory instances.
    /// </summary>
    /// <param name="sender">The factory.</param>
    /// <param name="registration">The registration.</param>
    /// <param name="args">Creation arguments.</param>
    public delegate object FactoryInstanceCreator(object sender, IFactoryRegistration registration, object[] args);
    /// <summary>
    /// Defines methods to compute hash codes.
    /// </summary>
    /// <typeparam name="T">Type of element.</typeparam>
    /// <param name="element">The element.</param>
    public delegate int HashCoder<in T>(T element);
    /// <summary>
    /// Describes the state of a component.
    /// </summary>
    public enum ComponentState {
        /// <summary>The component was created.</summary>
        Created,
        /// <summary>The component was initialized.</summary>
        Initialized,
        /// <summary>The component was loaded.</summary>
        Loaded,
        /// <summary>The component was stalled.</summary>
        Stalled,
        /// <summary>The component was disposed.</summary>
        Disposed,
        Diposed = Disposed
    }
    /// <summary>
    /// Describes the state change status of a component.
    /// </summary>
    public enum ComponentStateChange {
        /// <summary>No state change.</summary>
        None,
        /// <summary>A state change to "initialized" in progress.</summary>
        Initializing,
        /// <summary>A state change to "loaded" in progress.</summary>
        Loading,
        /// <summary>A state change to "stalled" in progress.</summary>
        Stalling,
        /// <summary>A state change to "disposed" in progress.</summary>
        Disposing
    }
    /// <summary>
    /// Describes the reason for a shutdown.
    /// </summary>
    public enum ComponentShutdownReason {
        /// <summary>The component state changed to "stalled".</summary>
        IsStalling,
        /// <summary>The component is being disposed (only valid while State == Stalled).</summary>
        IsDisposing,
        /// <summary>The component is being destroyed (can occur in any state).</summary>
        IsDestroying,
        /// <summary>The container that holds the component is being disposed.</summary>
        ContainerShuttingDown,
        /// <summary>The application domain is going away.</summary>
        AppDomainUnloaded,
        /// <summary>The component was deserialized.</summary>
        Deserialized,
        Suspend = IsStalling,
        Unload = IsStalling,
        Dispose = IsDisposing,
        Disposed = IsDisposing,
        Fatal = IsDestroying,
        AppDomainDisposed = AppDomainUnloaded
    }
    /// <summary>
    /// Describes a named session context.
    /// </summary>
    /// <typeparam name="TApplication">An application implementation.</typeparam>
    public interface IApplicationSession<out TApplication> : ISession where TApplication : IApplication {
        /// <summary>
        /// Gets the associated application instance that creates and owns this session instance.
        /// </summary>
        TApplication Application { get; }
    }
    /// <summary>
    /// Describes an asynchronous operation.
    /// </summary>
    public interface IAsyncOperation {
        /// <summary>
        /// Gets a value indicating whether this operation is completed.
        /// </summary>
        bool IsCompleted { get; }
        /// <summary>
        /// Gets a value indicating whether this operation was aborted.
        /// </summary>
        bool IsAborted { get; }
        /// <summary>
        /// Gets a value indicating the completion progress in percent.
        /// Starts at 0 and ends at 100.
        /// </summary>
        /// <remarks>
        /// If the value is negative the progress is indetermined.
        /// </remarks>
        double PercentComplete { get; }
        /// <summary>
        /// Waits for the operation to finish.
        /// This call blocks until the operation is finished or the method times out.
        /// </summary>
        bool Wait(TimeSpan timeout);
        /// <summary>
        /// Aborts the operation.
        /// </summary>
        void Abort();
    }
    /// <summary>
    /// Describes an asynchronous operation.
    /// </summary>
    /// <typeparam name="T">Type of the result.</typeparam>
    public interface IAsyncOperation<out T> : IAsyncOperation {
        /// <summary>
        /// Gets the result of the operation.
        /// </summary>
        T Result { get; }
    }
    /// <summary>
    /// Describes an object that creates builders.
    /// </summary>
    public interface IBuilderProvider {
        /// <summary>
        /// Creates a builder for the given model type.
        /// </summary>
        TBuilder CreateBuilder<TBuilder, TModel>() where TBuilder : class, IBuilder<TModel>;
    }
    /// <summary>
    /// Describes an object that can build instances.
    /// </summary>
    /// <typeparam name="T">Type of object to build.</typeparam>
    public interface IBuilder<T> {
        /// <summary>
        /// Builds the object.
        /// </summary>
        T Build();
    }
    /// <summary>
    /// Describes an executable command.
    /// </summary>
    public interface ICommand {
        /// <summary>
        /// Executes the command.
        /// </summary>
        void Execute();
    }
    /// <summary>
    /// Describes an object that creates commands.
    /// </summary>
    public interface ICommandProvider {
        /// <summary>
        /// Creates a command.
        /// </summary>
        T CreateCommand<T>() where T : ICommand;
    }
    /// <summary>
    /// Describes an object that creates commands with a result.
    /// </summary>
    /// <typeparam name="TResult">Type of the command result.</typeparam>
    public interface ICommandProvider<in TResult> {
        /// <summary>
        /// Creates a command.
        /// </summary>
        TCommand CreateCommand<TCommand>() where TCommand : ICommand<TResult>;
    }
    /// <summary>
    /// Describes an executable command with a result.
    /// </summary>
    /// <typeparam name="T">Type of the result.</typeparam>
    public interface ICommand<out T> {
        /// <summary>
        /// Executes the command.
        /// </summary>
        T Execute();
    }
    /// <summary>
    /// Describes an object that has operational context data.
    /// </summary>
    public interface IOperationContext : INamedValues<object> {
        /// <summary>
        /// Adds a named property.
        /// </summary>
        /// <param name="name">Property name.</param>
        /// <param name="value">Property value.</param>
        /// <returns>The current operation context.</returns>
        IOperationContext Set(string name, object value);
    }
    /// <summary>
    /// Describes an object that is initialized at startup from a settings provider
    /// and stalled (saved) when the application closes.
    /// </summary>
    public interface IComponent : IInitLoadAndDisposableService {
        /// <summary>
        /// Gets an unique name which identifies this instance.
        /// Must not be null.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Gets the component policies.
        /// </summary>
        ServiceScope ServiceScope { get; }
        /// <summary>
        /// Gets the services available to the global session.
        /// </summary>
        IServiceContainer Services { get; }
        /// <summary>
        /// Gets the component state.
        /// </summary>
        ComponentState State { get; }
        /// <summary>
        /// Describes an event that is raised when the component state changed.
        /// </summary>
        event EventHandler StateChanged;
        /// <summary>
        /// Describes an event that is raised when the component was initialized.
        /// </summary>
        event EventHandler Initialized;
        /// <summary>
        /// Describes an event that is raised when the component was loaded.
        /// </summary>
        event EventHandler Loaded;
    }
    /// <summary>
    /// Describes a date/time format.
    /// </summary>
    public interface IDateTimeFormat {
        /// <summary>Gets the date format.</summary>
        string DateFormat { get; }
        /// <summary>Gets the format string.</summary>
        string FormatString { get; }
        /// <summary>Gets the date separator.</summary>
        char DateSeparatorChar { get; }
        /// <summary>Gets the separator between date and time.</summary>
        char DateTimeSeparatorChar { get; }
        /// <summary>Gets the time separator.</summary>
        char TimeSeparatorChar { get; }
        /// <summary>Gets the milliseconds separator.</summary>
        char MillisecondsSeparatorChar { get; }
        /// <summary>Gets a value indicating whether the time uses AM/PM.</summary>
        bool IsAmPm { get; }
        /// <summary>Gets a value indicating whether the year has two digits.</summary>
        bool TwoDigitYear { get; }
        /// <summary>Gets the position of the day.</summary>
        int DayIndex { get; }
        /// <summary>Gets the position of the month.</summary>
        int MonthIndex { get; }
        /// <summary>Gets the position of the year.</summary>
        int YearIndex { get; }
        /// <summary>Gets the year/month format.</summary>
        IDateTimeFormat YearMonthFormat { get; }
        /// <summary>Gets the month/day format.</summary>
        IDateTimeFormat MonthDayFormat { get; }
    }
    /// <summary>
    /// Describes a registration of a creator delegate.
    /// </summary>
    public interface IFactoryRegistration {
        /// <summary>
        /// Gets the ID of this service.
        /// </summary>
        ServiceId Id { get; }
        /// <summary>
        /// Gets the constructor info.
        /// </summary>
        ConstructorInfo Constructor { get; }
        /// <summary>
        /// Gets the scope.
        /// </summary>
        ServiceScope Scope { get; }
        /// <summary>
        /// Gets the method used to create the instance.
        /// </summary>
        FactoryInstanceCreator Creator { get; }
    }
    /// <summary>
    /// Describes a registry that holds factory service registrations.
    /// </summary>
    public interface IFactoryRegistry<in TKey> {
        /// <summary>
        /// Enumerates all registrations.
        /// </summary>
        IEnumerable<ServiceFactoryRegistration> Registrations { get; }
        /// <summary>
        /// Tries to get registration by id.
        /// </summary>
        bool TryGetRegistration(TKey id, out ServiceFactoryRegistration registration);
        /// <summary>
        /// Registers a new creator.
        /// </summary>
        void Register(ServiceFactoryRegistration registration);
        /// <summary>
        /// Unregisters registration.
        /// </summary>
        void Unregister(TKey id);
    }
    /// <summary>
    /// Describes an object factory.
    /// </summary>
    public interface IFactory<in TKey> {
        /// <summary>
        /// Creates an instance with specified id.
        /// Throws if the service is not found.
        /// </summary>
        [NotNull]
        object CreateInstance(TKey id, params object[] args);
        /// <summary>
        /// Notifies listener of a new instance.
        /// </summary>
        event EventHandler<FactoryInstanceCreatedEventArgs> InstanceCreated;
    }
    /// <summary>
    /// Describes a service that can translate text strings.
    /// </summary>
    /// <remarks>Intended for English-only applications to support a text externalization mechanism.</remarks>
    public interface ILocalizer {
        /// <summary>
        /// Translates a text string to given language.
        /// </summary>
        /// <param name="textId">Text identification.</param>
        /// <param name="defaultTranslation">Default translation.</param>
        string Translate(string textId, string defaultTranslation);
        /// <summary>
        /// Gets registered translators.
        /// </summary>
        [NotNull]
        IList<ITranslator> Translators { get; }
    }
    /// <summary>
    /// Describes user credentials (user/password).
    /// </summary>
    public interface ICredentials {
        /// <summary>
        /// Gets the user name.
        /// </summary>
        string UserName { get; }
        /// <summary>
        /// Gets the password.
        /// </summary>
        string Password { get; }
    }
    /// <summary>
    /// Describes user credentials (user/password/language).
    /// </summary>
    public interface ICredentialsWithLanguage : ICredentials {
        /// <summary>
        /// Gets the language.
        /// </summary>
        LanguageUid Language { get; }
    }
    /// <summary>
    /// Describes an external process.
    /// </summary>
    public interface IProcess {
        /// <summary>
        /// Starts this process.
        /// </summary>
        /// <param name="host">The process host.</param>
        void Start(IProcessHost host);
        /// <summary>
        /// Stops this process.
        /// </summary>
        void End();
    }
    /// <summary>
    /// Describes a process host instance.
    /// </summary>
    public interface IProcessHost {
        /// <summary>
        /// Gets the current process instance id.
        /// </summary>
        string ProcessId { get; }
        /// <summary>
        /// Gets a reference to the services container available to the process.
        /// </summary>
        IServiceLocator Services { get; }
    }
    /// <summary>
    /// Describes a registry that holds other object instances.
    /// </summary>
    /// <typeparam name="TKey">Type of provider key.</typeparam>
    /// <typeparam name="TProvider">Type of provider to lookup.</typeparam>
    public interface IProviderRegistry<TKey, TProvider> {
        /// <summary>
        /// Returns <b>true</b> if the registry has a provider registered with specified key.
        /// </summary>
        /// <param name="key">Provider key.</param>
        /// <param name="provider">The provider.</param>
        bool TryGetProvider(TKey key, out TProvider provider);
        /// <summary>
        /// Registers a provider.
        /// </summary>
        /// <param name="key">Provider key.</param>
        /// <param name="provider">The provider.</param>
        void Register(TKey key, TProvider provider);
        /// <summary>
        /// Unregisters a provider.
        /// </summary>
        /// <param name="key">Provider key.</param>
        void Unregister(TKey key);
    }
    /// <summary>
    /// Describes a refreshable service.
    /// </summary>
    public interface IRefreshable {
        /// <summary>
        /// Refresh clients with most current data.
        /// </summary>
        void Refresh();
    }
    /// <summary>
    /// Describes a named session context.
    /// </summary>
    public interface ISession : IComponent {
        /// <summary>
        /// Gets the associated application session instance that creates and owns this session instance.
        /// </summary>
        IApplication Application { get; }
    }
    /// <summary>
    /// Describes a service that can create <see cref="ISession"/> instances.
    /// </summary>
    public interface ISessionFactory {
        /// <summary>
        /// Creates a new <see cref="ISession"/> for specified session <paramref name="userType"/>.
        /// </summary>
        ISession CreateSession(IServiceContainer serviceContainer, string userType);
        /// <summary>
        /// Examines a <paramref name="session"/> and optionally creates a group of services.
        /// </summary>
        void CreateConfigurationSession(ISession session, string userType);
    }
    /// <summary>
    /// Describes a service that can translate text strings.
    /// </summary>
    /// <remarks>Intended for multi-language support. Registered translators are chained and invoked 
    /// in order of registration until the first one succeeds in resolving a given text.</remarks>
    public interface ITranslator {
        /// <summary>
        /// Translates a given text string.
        /// </summary>
        /// <param name="textId">Id of text to translate.</param>
        string Translate(string textId);
    }
    /// <summary>
    /// Describes an object that can convert strings to other types.
    /// </summary>
    /// <remarks>
    /// <para>An instance of this interface is intended to be used to convert database strings (inbound and outbound) and strings of
    /// external components to and from into native types.</para>
    /// </remarks>
    public interface ITypeConverter {
        /// <summary>
        /// Gets or sets a value indicating whether strict conversion parsing should not be done.
        /// Defaults to <b>false</b>.
        /// </summary>
        bool Lenient { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether the converter should display zero numbers as an empty string.
        /// Defaults to <b>false</b>.
        /// </summary>
        bool ZeroIsEmpty { get; set; }
        /// <summary>
        /// Gets or sets the postfix to append to an amount value, e.g. ToString(123, "Amount") -&gt; "123.00$".
        /// </summary>
        string AmountPostfix { get; set; }
        /// <summary>
        /// Gets or sets the postfix to append to an persentage value, e.g. ToString(12.34, "Percent") -&gt; "12.34%".
        /// </summary>
        string PercentPostfix { get; set; }
        /// <summary>Gets or sets the date/time format to use for conversion.</summary>
        IDateTimeFormat DateTimeFormat { get; set; }
        /// <summary>
        /// Gets or sets the number format info to use for number formatting.
        /// </summary>
        System.Globalization.NumberFormatInfo NumberFormatInfo { get; set; }
        /// <summary>Gets or sets character used for "true".</summary>
        char BooleanTrue { get; set; }
        /// <summary>Gets or sets character used for "false".</summary>
        char BooleanFalse { get; set; }
        /// <summary>
        /// Converts specified value to boolean.
        /// The default value is returned when the value can't be converted.
        /// </summary>
        /// <param name="value">String to convert.</param>
        /// <param name="defaultValue">Default value.</param>
        bool ToBoolean(string value, bool defaultValue = false);
        /// <summary>
        /// Converts specified value to 16 bit integer.
        /// The default value is returned when the value can't be converted.
        /// </summary>
        /// <param name="value">String to convert.</param>
        /// <param name="defaultValue">Default value.</param>
        short ToInt16(string value, short defaultValue = 0);
        /// <summary>
        /// Converts specified value to 32 bit integer.
        /// The default value is returned when the value can't be converted.
        /// </summary>
        /// <param name="value">String to convert.</param>
        /// <param name="defaultValue">Default value.</param>
        int ToInt32(string value, int defaultValue = 0);
        /// <summary>
        /// Converts specified value to 64 bit integer.
        /// The default value is returned when the value can't be converted.
        /// </summary>
        /// <param name="value">String to convert.</param>
        /// <param name="defaultValue">Default value.</param>
        long ToInt64(string value, long defaultValue = 0);
        /// <summary>
        /// Converts specified value to double.
        /// The default value is returned when the value can't be converted.
        /// </summary>
        /// <param name="value">String to convert.</param>
        /// <param name="defaultValue">Default value.</param>
        /// <param name="numberType">Value type.</param>
        double ToDouble(string value, double defaultValue = 0.0, TypeConverterNumberValueType numberType = TypeConverterNumberValueType.Number);
        /// <summary>
        /// Converts specified value to date.
        /// </summary>
        /// <param name="value">String to convert.</param>
        DateTime ToDate(string value);
        /// <summary>
        /// Converts specified value to date.
        /// The default value is returned when the value can't be converted.
        /// </summary>
        /// <param name="value">String to convert.</param>
        /// <param name="defaultValue">Default value.</param>
        DateTime ToDate(string value, DateTime defaultValue);
        /// <summary>
        /// Converts specified value to time.
        /// </summary>
        /// <param name="value">String to convert.</param>
        TimeSpan ToTime(string value);
        /// <summary>
        /// Converts specified value to time.
        /// The default value is returned when the value can't be converted.
        /// </summary>
        /// <param name="value">String to convert.</param>
        /// <param name="defaultValue">Default value.</param>
        TimeSpan ToTime(string value, TimeSpan defaultValue);
        /// <summary>
        /// Converts specified value to date and time.
        /// </summary>
        /// <param name="dateValue">String to convert.</param>
        /// <param name="timeValue">String to convert.</param>
        DateTime ToDateTime(string dateValue, string timeValue);
        /// <summary>
        /// Converts specified value to date and time.
        /// The default value is returned when the value can't be converted.
        /// </summary>
        /// <param name="dateValue">String to convert.</param>
        /// <param name="timeValue">String to convert.</param>
        /// <param name="defaultValue">Default value.</param>
        DateTime ToDateTime(string dateValue, string timeValue, DateTime defaultValue);
        /// <summary>
        /// Converts specified value to date and time.
        /// </summary>
        /// <param name="value">String to convert.</param>
        DateTime ToDateTime(string value);
        /// <summary>
        /// Converts specified value to date and time.
        /// The default value is returned when the value can't be converted.
        /// </summary>
        /// <param name="value">String to convert.</param>
        /// <param name="defaultValue">Default value.</param>
        DateTime ToDateTime(string value, DateTime defaultValue);
        /// <summary>
        /// Converts to value to a <see cref="string"/>.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="valueType">Value type (Date, DateTime, DateTimeMs).</param>
        string ToString(DateTime value, TypeConverterDateStringType valueType = TypeConverterDateStringType.Date);
        /// <summary>
        /// Converts to value to a <see cref="string"/>.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="valueType">Value type (Date, DateTime, DateTimeMs).</param>
        /// <param name="dateTimeFormat">Conversion format.</param>
        string ToString(DateTime value, TypeConverterDateStringType valueType, IDateTimeFormat dateTimeFormat);
        /// <summary>
        /// Converts to value to a <see cref="string"/>.
        /// </summary>
        /// <param name="value">Date and time value to convert.</param>
        /// <param name="valueType">Value type (Date, DateTime, DateTimeMs).</param>
        string ToString(string value, TypeConverterDateStringType valueType);
        /// <summary>
        /// Converts to value to a <see cref="string"/>.
        /// </summary>
        /// <param name="value">Time value to convert.</param>
        /// <param name="valueType">Value type (Time, TimeMs).</param>
        string ToString(TimeSpan value, TypeConverterTimeStringType valueType = TypeConverterTimeStringType.Time);
        /// <summary>
        /// Converts to value to a <see cref="string"/>.
        /// </summary>
        /// <param name="value">Boolean value to convert.</param>
        string ToString(bool value);
        /// <summary>
        /// Converts to value to a <see cref="string"/>.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <param name="valueType">Value type (Number, Amount, Percent).</param>
        string ToString(short value, TypeConverterNumberValueType valueType = TypeConverterNumberValueType.Number);
        /// <summary>
        /// Converts to value to a <see cref="string"/>.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <param name="valueType">Value type (Number, Amount, Percent).</param>
        string ToString(int value, TypeConverterNumberValueType valueType = TypeConverterNumberValueType.Number);
        /// <summary>
        /// Converts to value to a <see cref="string"/>.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <param name="valueType">Value type (Number, Amount, Percent).</param>
        string ToString(long value, TypeConverterNumberValueType valueType = TypeConverterNumberValueType.Number);
        /// <summary>
        /// Converts to value to a <see cref="string"/>.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <param name="valueType">Value type (Number, Amount, Percent).</param>
        string ToString(double value, TypeConverterNumberValueType valueType = TypeConverterNumberValueType.Number);
        /// <summary>
        /// Converts to value to a <see cref="string"/>.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <param name="valueType">Value type (Number, Amount, Percent).</param>
        /// <param name="numberFormatInfo">Number format.</param>
        string ToString(double value, TypeConverterNumberValueType valueType, System.Globalization.NumberFormatInfo numberFormatInfo);
    }
    /// <summary>
    /// Describes an object that can convert strings to  unsigned types.
    /// </summary>
    [CLSCompliant(false)]
    public interface ITypeConverterNonCLS {
        /// <summary>
        /// Converts specified value to 16 bit unsigned integer.
        /// The default value is returned when the value can't be converted.
        /// </summary>
        /// <param name="value">String to convert.</param>
        /// <param name="defaultValue">Default value.</param>
        ushort ToUInt16(string value, ushort defaultValue = 0);
        /// <summary>
        /// Converts specified value to 32 bit unsigned integer.
        /// The default value is returned when the value can't be converted.
        /// </summary>
        /// <param name="value">String to convert.</param>
        /// <param name="defaultValue">Default value.</param>
        uint ToUInt32(string value, uint defaultValue = 0U);
        /// <summary>
        /// Converts specified value to 64 bit unsigned integer.
        /// The default value is returned when the value can't be converted.
        /// </summary>
        /// <param name="value">String to convert.</param>
        /// <param name="defaultValue">Default value.</param>
        ulong ToUInt64(string value, ulong defaultValue = 0UL);
    }
}
