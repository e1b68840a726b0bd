/*
 * Indexes a configuration's default user settings by their combined data-type and value-name key,
 * on top of the generic entity cache, for lookups and in-memory updates.
 */
using System.Collections.Generic;
using update.Configuration.Entities;

namespace update.Configuration.Caches
{
    internal class DefaultUserSettingCache : EntityCache<DefaultUserSetting>
    {
        #region Fields

        private readonly IDictionary<string, DefaultUserSetting> _settingsByKey = new Dictionary<string, DefaultUserSetting>();

        #endregion

        #region Public Methods

        public override void Init(Configuration config)
        {
            base.Init(config);
            if (Entities.Count == 0)
            {
                return;
            }
            foreach (DefaultUserSetting setting in Entities)
            {
                string key = setting.Key;
                // On duplicate keys the first setting in Entities wins; later ones remain only in
                // Entities.
                if (! _settingsByKey.ContainsKey(key))
                {
                    _settingsByKey.Add(key, setting);
                }
            }
        }

        public DefaultUserSetting GetValue(string dataType, string valueName)
        {
            string key = DefaultUserSetting.FormatKey(dataType, valueName);
            DefaultUserSetting obj;
            _settingsByKey.TryGetValue(key, out obj);
            return obj;
        }

        public void SetValue(int id, string dataType, string valueName, string value)
        {
            DefaultUserSetting setting = GetValue(dataType, valueName);
            if (setting == null)
            {
                // The new setting gets this cache's ConfigId and is stored only in the key map,
                // not in Entities.
                setting = new DefaultUserSetting
                {
                    Id = id,
                    ConfigId = ConfigId,
                    DataType = dataType,
                    ValueName = valueName,
                    Value = value
                };
                _settingsByKey[setting.Key] = setting;
            }
            else
            {
                // An existing setting keeps its own Id; the id argument is used only when a
                // setting is created.
                setting.Value = value;
            }
        }

        #endregion
    }
}
