using System.Collections.Generic;
using update.Web.Base.Contracts.Channels;

namespace update.Configuration.Designer.Channels
{
    /// <summary>
    /// Канал настроек клиентского приложения.
    /// </summary>
    [Channel]
    [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class SettingsChannel : Channel
    {
        /// <summary>
        /// Сохранение параметров; ничего не делает.
        /// </summary>
        /// <param name="values">Параметры.</param>
        [ChannelMethod]
        public void Save(IDictionary<string, string> values)
        {
        }

        /// <summary>
        /// Загрузка значения по ключу; всегда возвращает null.
        /// </summary>
        /// <param name="path">Ключ параметра.</param>
        /// <returns>null.</returns>
        [ChannelMethod]
        public string Load(string path)
        {
            return null;
        }

        /// <summary>
        /// Записывает пустой элемент settings.
        /// </summary>
        /// <param name="writer">Писатель канала.</param>
        /// <param name="path">Путь параметра.</param>
        [ChannelMethod]
        public void Find(IChannelWriter writer, string path = "Web.Client")
        {
            writer.WriteElementStart("settings");
            writer.WriteElementEnd(); //settings
        }
    }
}
