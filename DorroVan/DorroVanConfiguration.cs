/*
 * Defines a custom configuration section whose MenuConfigurationElement property exposes a
 * collection of MenuConfigurationElement entries read from the config file. The collection builds
 * each entry through CreateNewElement and keys it by Name, so callers can fetch an entry by name
 * through the string indexer.
 */
using System.Configuration;

namespace DorroVan
{
    public class DorroVanMenuConfiguration : ConfigurationSection
    {
        MenuConfigurationElement element;
        public DorroVanMenuConfiguration()
            : base() {
            this.element = new MenuConfigurationElement();
        }

        //MenuConfigurationElement属性
        [ConfigurationProperty("MenuConfigurationElement")]
        public MenuConfigurationElementCollection MenuConfigurationElement
        {
            get
            {
                // The cast relies on the ConfigurationProperty attribute above, which makes the
                // base indexer return this collection type.
                return (MenuConfigurationElementCollection)this["MenuConfigurationElement"];
            }
        }

        /// <summary>
        /// Both serialization overrides only forward to the base class, so reading and writing
        /// behave as usual.
        /// </summary>
        protected override void DeserializeSection
            (System.Xml.XmlReader reader) {
            base.DeserializeSection(reader);
        }

        protected override string SerializeSection
            (ConfigurationElement parentElement, string name, ConfigurationSaveMode saveMode) {
            return base.SerializeSection(parentElement, name, saveMode);
        }
    }

    public class MenuConfigurationElementCollection
    : ConfigurationElementCollection
    {
        //初始化
        public MenuConfigurationElementCollection()
            : base() {
        }

        //重写新建类，这里是创建指向单个配置对象的方法
        protected override ConfigurationElement CreateNewElement() {
            return new MenuConfigurationElement();
        }

        /// <summary>
        /// Name is the key used by the string indexer below.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element) {
            return ((MenuConfigurationElement)element).Name;
        }

        public MenuConfigurationElement this[string name] {
            // BaseGet returns null when no entry has that name.
            get { return (MenuConfigurationElement)BaseGet(name); }
        }

    }
}
