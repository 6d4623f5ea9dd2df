/*
 * Maps between XML elements and trees of nested XMLSnippet properties using TypeDescriptor. SetXML
 * evaluates the XPath from GetChildName and, for each matching element, GetProperty follows a
 * dotted path read from the attribute named by GetAttribName. Missing snippet-typed properties
 * along that path are created as it goes. SetProperty then parses the element's value attribute,
 * or its children's value attributes for generic lists, into the property found. GetXML walks the
 * properties the other way, recursing into nested snippets and handing plain values to an
 * overload. The base hooks return empty names, a null root and false, so naming elements and
 * writing values lies in overrides.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using DormeTra.RendaVan;
using DormeTra.RendaVan.JobDesign;
using DormeTra.RendaVan.JobDesign.BuiltIn;

namespace DormeTra.RendaVan.JobDesign.BuiltIn.CSDK
{
    public class XMLSnippet
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual void SetXML(XElement xml, string parameter = null)
        {
            // Paths are resolved from the root chosen by parameter, which is this object unless
            // GetRoot is overridden; elements whose path can't be resolved are skipped.
            XMLSnippet root = GetRoot(parameter);
            foreach (XElement child in ((IEnumerable)xml.XPathEvaluate(GetChildName())).Cast<XElement>())
            {
                PropertyDescriptor property;
                var target = root.GetProperty(child, out property);
                if (target != null)
                    target.SetProperty(child, property);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual string GetChildName()
        {
            return "";
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual string GetAttribName()
        {
            return "";
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual string ProcessName(string name)
        {
            return name;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual XMLSnippet GetProperty(XElement xml, out PropertyDescriptor property)
        {
            property = null;
            XAttribute stringPath = xml.Attribute(GetAttribName());
            if (stringPath == null)
                return null;

            string[] path = stringPath.Value.Split('.');
            if (path.Count() == 0)
                return null;

            var target = this;
            int i;
            for (i = 0; i < path.Count(); i++)
            {
                var properties = TypeDescriptor.GetProperties(target);
                property = properties.Find(ProcessName(path[i]), true);
                if (property == null || !property.PropertyType.IsSubclassOf(typeof(XMLSnippet)))
                    break;

                object o = property.GetValue(target);
                if (o == null)
                {
                    o = Activator.CreateInstance(property.PropertyType);
                    property.SetValue(target, o);
                }
                target = o as XMLSnippet;
            }

            // Example: for "A.B" with both snippets, the loop ends at i == 2 and B's own "Value"
            // property is used. If B is a plain property the loop breaks at i == 1, the last
            // index, and B is used on A. A break at i == 0 means A wasn't a snippet, so null. A
            // last name that isn't found leaves property null, also giving null.
            if (i == path.Count())
            {
                var properties = TypeDescriptor.GetProperties(target);
                property = properties.Find("Value", true);
            }
            else if (i != path.Count() - 1)
                return null;

            if (property == null)
                return null;

            return target;
        }

        /// <summary>
        /// Called on the object GetProperty returned, so this is the component that owns property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual void SetProperty(XElement xml, PropertyDescriptor property)
        {
            // Generic types are treated as lists: each value attribute of a direct child element
            // becomes one item, converted by the first type argument. With no such children the
            // property is set to null rather than to an empty list.
            if (property.PropertyType.IsGenericType)
            {
                object o = null;
                var children = ((IEnumerable)xml.XPathEvaluate("./*/@value")).Cast<XAttribute>();
                if (children.Count() != 0)
                    o = Activator.CreateInstance(property.PropertyType);
                IList list = o as IList;
                Type type = property.PropertyType.GenericTypeArguments[0];
                foreach (var child in children)
                {
                    if (type == typeof(int))
                        list.Add(int.Parse(child.Value));
                    else if (type == typeof(double))
                        list.Add(double.Parse(child.Value, CultureInfo.InvariantCulture));
                    else if (type == typeof(string))
                        list.Add(child.Value);
                    else if (type == typeof(bool))
                        list.Add(bool.Parse(child.Value));
                    else if (type.IsEnum)
                        list.Add(Enum.Parse(type, child.Value.Replace('|', ',')));
                    else
                        list.Add(child.Value);
                }

                property.SetValue(this, o);
                return;
            }
            var attr = xml.Attribute("value");
            if (attr == null)
                throw new Exception("missing attribute: value");

            if (property.PropertyType == typeof(int))
                property.SetValue(this, int.Parse(attr.Value));
            else if (property.PropertyType == typeof(double))
                property.SetValue(this, double.Parse(attr.Value, CultureInfo.InvariantCulture));
            else if (property.PropertyType == typeof(bool))
            {
                // Besides the texts accepted by bool.Parse, the numeric forms -1 and 0 are
                // accepted.
                if (attr.Value == "-1")
                    property.SetValue(this, true);
                else if (attr.Value == "0")
                    property.SetValue(this, false);
                else
                    property.SetValue(this, bool.Parse(attr.Value));
            }
            else if (property.PropertyType.IsEnum)
                property.SetValue(this, ParseEnum(property, attr.Value));
            else
                property.SetValue(this, attr.Value);
        }

        /// <summary>
        /// Used only for single enum properties; enum items inside lists are parsed inline in
        /// SetProperty and don't go through this method.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual object ParseEnum(PropertyDescriptor propertyinfo, string value)
        {
            return Enum.Parse(propertyinfo.PropertyType, value.Replace('|', ','));
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual XMLSnippet GetRoot(string parameter = null)
        {
            return this;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual XElement GetXML(bool verbose, string parameter = null)
        {
            // Binds to the parameterless GetRoot returning XElement, not GetRoot(string), because
            // C# prefers the candidate with no omitted optional arguments.
            XElement root = GetRoot();
            if (GetXML(root, verbose))
                return root;
            return null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual bool GetXML(XElement root, bool verbose)
        {
            // OR-ed across all properties, so a single true from a nested snippet or a value makes
            // the result true; null values are skipped and write nothing.
            bool isDefault = false;
            var properties = TypeDescriptor.GetProperties(this);
            foreach (PropertyDescriptor property in properties)
            {
                var value = property.GetValue(this);
                if (value == null)
                    continue;

                XMLSnippet snippet = value as XMLSnippet;
                if (snippet != null)
                    isDefault |= snippet.GetXML(root, verbose);
                else
                    isDefault |= GetXML(root, property, value, verbose);
            }
            return isDefault;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual bool GetXML(XElement root, PropertyDescriptor propertyinfo, object value, bool verbose)
        {
            return false;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual XElement GetRoot()
        {
            return null;
        }
    }
}
