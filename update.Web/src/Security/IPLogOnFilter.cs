using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Xml;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Events;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Events;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Lib.Xml;
using update.Crm.BusinessObjects;
using Application = update.Lib.ComponentModel.Application;

namespace update.Web.Security
{
    /// <summary> Filter which decides over IP based LogIn request. </summary>
    public sealed class IPLogOnFilter : IDisposable
    {
        #region IDisposable

        /// <summary> Stops observing the login events. </summary>
        public void Dispose()
        {
            if (null != _events) {
                _events.StopObserving<LoginEventArgs>("/Sessions/PreLogin",
                    OnPreLogin);
                _events.StopObserving<LoginEventArgs>(
                    "/Sessions/PostLogin",
                    OnPostLogin);
            }

            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary> Initializes this filter. Please call once before using. </summary>
        /// <param name="services"> The services. </param>
        /// <exception cref="InvalidOperationException"> Already initialized. </exception>
        public void Init(IServiceLocator services)
        {
            // A second Init would register the handlers twice, so it is refused.
            if (null != _events) throw new InvalidOperationException("Already initialized.");
            _events = services.TryGet<IEventHub>();
            // Without an event hub the filter stays inactive and Init may be called again.
            if (null == _events) return;

            _events.StartObserving<LoginEventArgs>("/Sessions/PreLogin" ,
                OnPreLogin);
            _events.StartObserving<LoginEventArgs>( 
                "/Sessions/PostLogin", OnPostLogin);
        }

        /// <summary>
        /// Create and initializes this instance by configuration XML node.
        /// </summary>
        /// <param name="filterNode"> The configuration XML node. </param>
        public void Create(XmlNode filterNode)
        {
            if (null == filterNode)
                return;

            // Get allowed masks.
            var filterList = filterNode.SelectNodes("AllowIp");
            // A list is created only when at least one entry exists; null means no such rule
            // applies.
            if (null != filterList && 0 < filterList.Count)
            {
                _allowMasks = new List<IPMask>();
                foreach (XmlNode ipMaskNode in filterList)
                {
                    var ipMask = ipMaskNode.InnerText;
                    _allowMasks.Add(new IPMask(ipMask));
                }
            }

            // Get ignored masks.
            filterList = filterNode.SelectNodes("IgnoreIp");
            if (null != filterList && 0 < filterList.Count)
            {
                _ignoreMasks = new List<IPMask>();
                foreach (XmlNode ipMaskNode in filterList)
                {
                    var ipMask = ipMaskNode.InnerText;
                    _ignoreMasks.Add(new IPMask(ipMask));
                }
            }

            // Get denied masks.
            filterList = filterNode.SelectNodes("DenyIp");
            if (null != filterList && 0 < filterList.Count)
            {
                _denyMasks = new List<IPMask>();
                foreach (XmlNode ipMaskNode in filterList)
                {
                    var ipMask = ipMaskNode.InnerText;
                    _denyMasks.Add(new IPMask(ipMask));
                }
            }

            // Get blocking properties.
            _maxFailedLogins = filterNode.GetElementText("MaxFailedLogins").TryParseInt32(3);
            _blockingPeriod = TimeSpan.Parse(
                filterNode.GetElementText("BlockingPeriod", TimeSpan.FromHours(1).ToString()));
        }

        #region instance methods

        /// <summary> Determines whether IP-address is in the ignore list. </summary>
        /// <param name="address"> The IP-address. </param>
        /// <returns> <see langword="true"/> if in ignore list, <see langword="false"/> if not. </returns>
        private bool IsInIgnoreList(String address)
        {
            var ip = IPAddress.Parse(address);
            return IsInIgnoreList(ip.GetAddressBytes());
        }

        /// <summary> Determines whether IP-address is in the allow list. </summary>
        /// <param name="address"> The IP-address. </param>
        /// <returns> <see langword="true"/> if in allow list, <see langword="false"/> if not. </returns>
        private bool IsInAllowList(Byte[] address)
        {
            return IsInMaskList(_allowMasks, address);
        }

        /// <summary> Determines whether IP-address is in the ignore list. </summary>
        /// <param name="address"> The IP-address. </param>
        /// <returns> <see langword="true"/> if in ignore list, <see langword="false"/> if not. </returns>
        private bool IsInIgnoreList(Byte[] address)
        {
            return IsInMaskList(_ignoreMasks, address);
        }

        /// <summary> Determines whether IP-address is in the deny list. </summary>
        /// <param name="address"> The IP-address. </param>
        /// <returns> <see langword="true"/> if in deny list, <see langword="false"/> if not. </returns>
        private bool IsInDenyList(Byte[] address)
        {
            return IsInMaskList(_denyMasks, address);
        }

        private void OnPreLogin(object sender, LoginEventArgs args)
        {
            var result = CheckUserLogOn(args.LoginName);
            // Setting ErrorUid aborts the login; a successful result leaves any earlier error in
            // place.
            if (!result.IsSuccess) args.ErrorUid = result;
        }

        private void OnPostLogin(object sender, LoginEventArgs args)
        {
            // The PostLogin event is expected to be raised by a session; another sender throws
            // here.
            var session = (ICrmBaseSession)sender;
            MonitorLogin(session.User.UserName, args.ErrorUid);
        }
        
        /// <summary> Checks the actual web log on to be allowed. </summary>
        /// <param name="userName"> Name of the user. </param>  
        /// <returns> Failure which is <see langword="null"/> if succeeded. </returns>
        /// <remarks> If this method returns a failure, LogIn will be aborted. </remarks>
        private ErrorUid CheckUserLogOn(string userName)
        {
            var context = System.Web.HttpContext.Current;
            // Outside a web request there is no address to check, so the login is let through.
            if (null == context) return ErrorUid.Success;
            
            var logVerbose = Log.Current.IsLogged(LogFacilities.IpFilter, LogLevel.Verbose);

            // Determine IP address of the actual request.
            var userHostAddress = context.Request.UserHostAddress;
            if (String.IsNullOrEmpty(userHostAddress)) {
                // Without an address nothing can be matched; only an existing allow list makes
                // that a rejection.
                if (null != _allowMasks) {
                    if (logVerbose)
                        Log.Current.Info(LogFacilities.IpFilter, string.Format(CultureInfo.InvariantCulture,
                            "Login request for '{0}' **WITHOUT** an IP address has been blocked because an allow list was defined.", userName));
                    return update.Crm.Core.Contracts.ErrorUids.Default.InvalidLogin;
                }
              
                return ErrorUid.Success;
            }

            // Convert IP address to bytes.
            var ipAddress = IPAddress.Parse(userHostAddress);
            var ipAddressBytes = ipAddress.GetAddressBytes();

            // Is in ignore list?
            if (null != _ignoreMasks && IsInIgnoreList(ipAddressBytes))
                return ErrorUid.Success;

            // Is in deny list?
            if (null != _denyMasks && IsInDenyList(ipAddressBytes)) {
                if (logVerbose)
                    Log.Current.Info(LogFacilities.IpFilter, string.Format(CultureInfo.InvariantCulture,
                         "Login request for '{1}' from address '{0}' has been blocked because it is in the deny list.",
                        ipAddress, userName));
                return update.Crm.Core.Contracts.ErrorUids.Default.InvalidLogin;
            }

            // Is there an allow list and is it in the allow list.
            if (null != _allowMasks && !IsInAllowList(ipAddressBytes)) {
                if (logVerbose)
                    Log.Current.Info(LogFacilities.IpFilter, string.Format(CultureInfo.InvariantCulture,
                        "Login request for '{1}' from address '{0}' has been blocked because it is **NOT** in the allow list.",
                        ipAddress, userName));
                return update.Crm.Core.Contracts.ErrorUids.Default.InvalidLogin;
            }

            // Has the login to be blocked for a time?
            var blockInfo = GetBlockInfo(userHostAddress);
            // The stored count stays at or above the limit after the period expires, so the login
            // passes here but one more failure blocks again at once.
            if (blockInfo.BlockCount >= _maxFailedLogins) {
                if (HasBlockTimedOut(blockInfo)) {
                    if (logVerbose)
                        Log.Current.Info(LogFacilities.IpFilter,
                            string.Format(CultureInfo.InvariantCulture, "Login request for '{1}' from address '{0}' has accepted, because the block period expired.", ipAddress, userName));
                }
                else {
                    if (logVerbose)
                        Log.Current.Info(LogFacilities.IpFilter,
                            string.Format(CultureInfo.InvariantCulture, "Login request for '{1}' from address '{0}' was rejected, because the block period is still active.",
                            ipAddress, userName));
                    return update.Crm.Core.Contracts.ErrorUids.Default.InvalidLogin;
                }
            }

            return ErrorUid.Success;
        }

        /// <summary> Monitors the web Login. </summary>
        /// <param name="userName"> Name of the user. </param>
        /// <param name="errorUid"> The error. </param>
        private void MonitorLogin(string userName, ErrorUid? errorUid)
        {
            var context = System.Web.HttpContext.Current;
            if (null == context) return;

            // Determine IP address of the actually request.
            var userHostAddress = context.Request.UserHostAddress;
            // Without an address nothing can be matched or counted, so there is nothing to monitor.
            if (String.IsNullOrEmpty(userHostAddress)) return;
            if (IsInIgnoreList(userHostAddress)) return;

            var logVerbose = Log.Current.IsLogged(LogFacilities.IpFilter, LogLevel.Verbose);

            // Block check:
            if (Equals(errorUid, update.Crm.Core.Contracts.ErrorUids.Default.PasswordExpired)
                || Equals(errorUid, update.Crm.Core.Contracts.ErrorUids.Default.Password)
                || Equals(errorUid, update.Crm.Core.Contracts.ErrorUids.Default.InvalidLogin)) {
                var blockInfo = GetBlockInfo(userHostAddress);
                blockInfo.BlockCount++;
                // BlockedAt is set on every failure from the limit onwards, so each further failed
                // attempt restarts the blocking period.
                if (blockInfo.BlockCount >= _maxFailedLogins)
                    blockInfo.BlockedAt = DateTime.Now;
                SetBlockInfo(blockInfo);

                if (logVerbose)
                    Log.Current.Info(LogFacilities.IpFilter,
                        string.Format(CultureInfo.InvariantCulture, "Block count for '{1}' from address '{0}' was increased due to an invalid login attempt.",
                        userHostAddress, userName));
            } else if (!errorUid.HasValue || errorUid.Value.IsSuccess) {
                var blockInfo = GetBlockInfo(userHostAddress);
                // Writes only when something was counted, so successful logins do not create
                // records.
                if (0 < blockInfo.BlockCount) {
                    blockInfo.BlockCount = 0;
                    SetBlockInfo(blockInfo);

                    if (logVerbose)
                        Log.Current.Info(LogFacilities.IpFilter,
                            string.Format(CultureInfo.InvariantCulture, "Block count for '{1}' from address '{0}' was reset due to an successful login attempt.",
                            userHostAddress, userName));
                }
            }
        }

        /// <summary>
        /// Determines whether the block info block time has timed out and login should be accepted.
        /// </summary>
        /// <param name="blockInfo"> Information describing the block. </param>
        /// <returns> <see langword="true"/> if time has timed out, <see langword="false"/> if not. </returns>
        private bool HasBlockTimedOut(IPBlockInfo blockInfo)
        {
            // Compares local times; BlockedAt of DateTime.MinValue (no stored time) always counts
            // as expired.
            return (DateTime.Now.Subtract(blockInfo.BlockedAt) > _blockingPeriod);
        }

        /// <summary> Determines whether IP-address matches one of the masks. </summary>
        /// <param name="masks"> The masks. </param>
        /// <param name="address"> The IP-address. </param>
        /// <returns> <see langword="true"/> if one mask matches, <see langword="false"/> if not. </returns>
        private static bool IsInMaskList(IEnumerable<IPMask> masks, Byte[] address)
        {
            if (null == masks)
                return false;

            foreach (var mask in masks) {
                if (mask.Match(address))
                    return true;
            }

            return false;
        }

        /// <summary> Reads the stored block information of an IP address. </summary>
        /// <param name="ipAddress"> The IP address. </param>
        /// <returns> The block information. </returns>
        private static IPBlockInfo GetBlockInfo(string ipAddress)
        {
            if (null == ipAddress) throw new ArgumentNullException("ipAddress");

            // Returned unchanged when no record exists: count 0, invalid record id, BlockedAt
            // MinValue.
            var blockInfo = new IPBlockInfo { IPAddress = ipAddress };
            // Each call opens and disposes its own special user session, so reads and writes are
            // separate round trips.
            using (var session = Application.Current.Get<ICrmBaseApplication>().CreateSpecialUserSession("Special")) {
                var command = session.Services.GetInfoAreaService("I9").CreateCommand<IFindCommand>();
                // Fields 19, 22 and 20 hold count, date and time; 9 to 12 form the key matching
                // SetBlockInfo.
                command.Select(new[] { 19, 22, 20 })
                    .Where(Filter.And(new IFilterNode[] {
                        Filter.Equals(9, "Web"),
                        Filter.Equals(10, "Security"),
                        Filter.Equals(11, "IPBlocking"),
                        Filter.Equals(12, ipAddress)
                    }))
                    .LimitTo(1)
                    .Execute();

                var results = command.Results;
                if (null == results || 0 >= results.Count)
                    return blockInfo;

                var businessObject = results[0];
                blockInfo.RecordId = businessObject.Uid.RecordId;
                blockInfo.BlockCount = businessObject.GetInt32(19, 0);
                blockInfo.BlockedAt = businessObject.GetDateTime(22, 20);
            }

            return blockInfo;
        }

        /// <summary> Stores the block information of an IP address. </summary>
        /// <param name="blockInfo"> The block information. </param>
        private static void SetBlockInfo(IPBlockInfo blockInfo)
        {
            using (var session = Application.Current.Get<ICrmBaseApplication>().CreateSpecialUserSession("Special")) {
                var config = new InterestConfig(session.Services);
                config.Set(9, "Web");
                config.Set(10, "Security");
                config.Set(11, "IPBlocking");
                config.Set(12, blockInfo.IPAddress);
                config.Set(19, blockInfo.BlockCount.ToString());
                // MinValue means never blocked and is stored as empty date and time fields.
                if (blockInfo.BlockedAt != DateTime.MinValue) {
                    config.Set(22, session.TypeConverter.ToString(blockInfo.BlockedAt, TypeConverterDateStringType.Default));
                    config.Set(20, session.TypeConverter.ToString(blockInfo.BlockedAt.TimeOfDay, TypeConverterTimeStringType.Default));
                }
                else {
                    config.Set(22, (string)null);
                    config.Set(20, (string)null);
                }

                // An invalid record id means GetBlockInfo found no record, so a new one is
                // created.
                if (blockInfo.RecordId.IsInvalid) {
                    config.New();
                    blockInfo.RecordId = config.Uid.RecordId;
                    return;
                }

                config.RecordId = blockInfo.RecordId;
                config.Update();
            }
        }

        #endregion

        #region class IPBlockInfo

        /// <summary> A container for IP block information. </summary>
        private class IPBlockInfo
        {
            /// <summary> Initializes a new instance of the <see cref="IPBlockInfo"/> class. </summary>
            public IPBlockInfo()
            {
                RecordId = RecordId.Invalid;
                BlockedAt = DateTime.MinValue;
            }

            /// <summary> Gets or sets the IP address. </summary>
            /// <value> The IP address. </value>
            public string IPAddress { get; set; }

            /// <summary> Gets or sets the time of the blocked. </summary>
            /// <value> The time of the blocked. </value>
            public DateTime BlockedAt { get; set; }

            /// <summary> Gets or sets the record identifier. </summary>
            /// <value> The record identifier. </value>
            public RecordId RecordId { get; set; }

            /// <summary> Gets or sets the block count. </summary>
            /// <value> The block count. </value>
            public int BlockCount { get; set; }
        }

        #endregion

        #region class IPMask

        /// <summary> A container for an IP mask.  </summary>
        private class IPMask
        {
            private static readonly byte[] _byteMasks = new byte[]{ 0x00, 0x80, 0xC0, 0xE0, 0xF0, 0xF8, 0xFC, 0xFE, 0xFF };
            private static readonly char[] _ipSeparators = new char[] {'\\', '/'};

            /// <summary> Initializes a new instance of the <see cref="IPMask"/> class. </summary>
            /// <param name="ipMask"> The IP mask. </param>
            public IPMask(string ipMask)
            {
                int idxMark = ipMask.IndexOfAny(_ipSeparators);
                if (0 > idxMark) {
                    IPAddress = ipMask;
                    // A bare address without a separator uses all of its bits, an exact match.
                    RelevantBits = System.Net.IPAddress.Parse(ipMask).GetAddressBytes().Length * 8;
                }
                else {
                    IPAddress = ipMask.Substring(0, idxMark);
                    // Accepts both backslash and slash before the bit count; a count above 8 per
                    // byte simply compares full bytes.
                    RelevantBits = int.Parse(ipMask.Substring(idxMark + 1));
                }

                var ipAddress = System.Net.IPAddress.Parse(IPAddress);
                IPAddressBytes = ipAddress.GetAddressBytes();
            }

            /// <summary> Gets or sets the IP address. </summary>
            /// <value> The IP address. </value>
            private string IPAddress { get; set; }

            /// <summary> Gets or sets the relevant bits. </summary>
            /// <value> The relevant bits. </value>
            private int RelevantBits { get; set; }

            /// <summary> Gets or sets the IP address bytes. </summary>
            /// <value> The IP address bytes. </value>
            private Byte[] IPAddressBytes { get; set; }

            /// <summary>
            /// Determines whether IP address matches this IP mask (in respect of mask bit count).
            /// </summary>
            /// <param name="ipAddress"> The IP address. </param>
            /// <returns> <see langword="true"/> if match, <see langword="false"/> if not. </returns>
            public bool Match(byte[] ipAddress)
            {
                var bits = RelevantBits;
                // A mask of 0 bits, or a negative one, matches every address of any length.
                if (0 >= bits) 
                    return true;
                
                // IPv4 and IPv6 byte arrays never match each other, so an IPv6 client never fits
                // an IPv4 mask.
                if (ipAddress.Length != IPAddressBytes.Length)
                    return false;

                for (var idx = 0; idx < ipAddress.Length; idx++) {
                    // Full byte relevant?
                    if (8 <= bits) {
                        if (ipAddress[idx] != IPAddressBytes[idx])
                            return false;
                    }
                    else if ((ipAddress[idx] & _byteMasks[bits]) != (IPAddressBytes[idx] & _byteMasks[bits]))
                        return false;

                    bits -= 8;
                    if (0 >= bits) break;
                }

                return true;
            }
        }

        #endregion

        /// <summary> List of IP masks which are allowed. </summary>
        /// <remarks> If this list exists, all IP addresses must fit one mask of this list, otherwise
        ///  all requests are declined.</remarks>
        private List<IPMask> _allowMasks;

        /// <summary> List of IP masks which are ignoring all related restrictions. </summary>
        /// <remarks> IP addresses in this list are accepted without taking allow and deny filters
        /// into account.</remarks>
        private List<IPMask> _ignoreMasks;

        /// <summary> List of IP masks which are declined. </summary>
        private List<IPMask> _denyMasks;
        
        /// <summary> The event hub. </summary>
        private IEventHub _events;

        /// <summary> The maximum count this IP address may fail to LogOn. </summary>
        private int _maxFailedLogins = 3;

        /// <summary> The block period for an IP address. </summary>
        private TimeSpan _blockingPeriod = TimeSpan.FromHours(1);
    }
}
