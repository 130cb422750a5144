using System;
using System.Xml;

namespace SolmeTor.Core.Extensions
{
    /// <summary>
    /// Extension methods for xml stuff.
    /// </summary>
    public static class XmlNodeExtension
    {
        /// <summary>
        /// Shortcut to get a child node by name.
        /// </summary>
        /// <param name="parent">The parent node.</param>
        /// <param name="name">The name of the child to find.</param>
        /// <returns>The first child node that matches the name.</returns>
        public static XmlNode GetChildNodeByName(this XmlNode parent, string name)
        {
            // "./" selects direct children only, not deeper descendants. name goes into the XPath
            // as is, so it must form a valid step.
            return parent.SelectSingleNode(String.Format("./{0}", name));
        }

        /// <summary>
        /// Gets the value of the first childnode (recursive) that has the equal name provided as parameter.
        /// If the child cannot be found or any other exception occurs, the default value is returned.
        /// </summary>
        /// <param name="parent">Parent node.</param>
        /// <param name="name">Name of the child.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Found value or default value.</returns>
        public static string GetChildNodeValueByName(this XmlNode parent, string name,
            String defaultValue = null)
        {
            try
            {
                // Any exception, such as a null parent or invalid XPath, is swallowed and
                // defaultValue is returned.
                var node = GetChildNodeByName(parent, name);

                // Return innertext
                if (node != null && !String.IsNullOrWhiteSpace(node.InnerText))
                { return node.InnerText.Trim(); }
            }
            catch { }

            // We will return the default
            return defaultValue;
        }

        /// <summary>
        /// Gets the value of the first childnode (recursive) that has the equal name provided as parameter.
        /// If the child cannot be found or any other exception occurs, or if the child cannot be converted to T, 
        /// the default value is returned.
        /// </summary>
        /// <param name="parent">Parent node.</param>
        /// <param name="name">Name of the child.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Found value or default value.</returns>
        public static T GetChildNodeValueByName<T>(this XmlNode parent, string name,
            T defaultValue = default(T))
        {
            try
            {
                var node = GetChildNodeByName(parent, name);

                // Return innertext
                if (node != null && !String.IsNullOrWhiteSpace(node.InnerText))
                { return node.InnerText.SafeCast(defaultValue); }
            }
            catch { }

            // We will return the default
            return defaultValue;
        }
    }
}
