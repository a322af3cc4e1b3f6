/*
 * Binds to one XML element in the shared configuration tree at Common.ConfigFileRootNode, picked
 * by element name plus an identifying attribute value, and creates that element on first use.
 * Getters return the live XElement or XAttribute, or null when it is absent. Setters add the child
 * element or attribute if it is missing and overwrite it otherwise; every change, creation or
 * deletion then calls Common.ConfigFile_Save.
 */
using GApiWrapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
namespace HardwareExplorer
{
    public class ConfigFileNode
    {
        XElement _node
        { get; set; }
        public ConfigFileNode(string nodeName, string attributeName, string attributeValue)
        {
            // Descendants searches the whole tree at any depth, and when several elements match,
            // the first one in document order is kept.
            var ele = Common.ConfigFileRootNode.Descendants(nodeName).Where(e => e.Attribute(attributeName).Value.Equals(attributeValue));
            if (ele.Count() > 0)
            {
                _node = ele.First();
                return;
            }

            // When nothing matches, the element is built with just its identifying attribute,
            // attached to the root and saved at once.
            _node = new XElement(nodeName, new XAttribute(attributeName, attributeValue));
            Common.ConfigFileRootNode.Add(_node);
            Common.ConfigFile_Save();
        }

        public XElement Element_GetValue(string elementName)
        {
            return _node.Element(elementName);
        }
        public void Element_Set(string elementName, object elementValue)
        {
            var e = _node.Element(elementName);
            lock (_node)
            {
                if (e == null) _node.Add(new XElement(elementName, elementValue));
                else e.SetValue(elementValue);
            }
            Common.ConfigFile_Save();
        }

        public XAttribute Attribute_GetValue(string attributeName)
        {
            return _node.Attribute(attributeName);
        }

        public void Attribute_Change(string attributeName, object attributeValue)
        {
            var e = _node.Attribute(attributeName);
            lock (_node)
            {
                if (e == null) _node.Add(new XAttribute(attributeName, attributeValue));
                else e.SetValue(attributeValue);
            }
            Common.ConfigFile_Save();
        }

        public void DeleteNode()
        {
            if (_node != null)
            {
                lock (_node)
                {
                    _node.Remove();
                }
            }
            Common.ConfigFile_Save();
        }
    }
}
