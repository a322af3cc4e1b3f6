/*
 * Lets enums be shown and edited in a property grid by their DescriptionAttribute text instead of
 * their member names. The static helpers map a value or member name to its description, falling
 * back to the name, and map text back to a value by matching either a description or a name.
 * ConvertTo and ConvertFrom route through these helpers using the EnumType kept by the base
 * EnumConverter. GetStandardValues offers only the members that carry a description.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Globalization;
using System.ComponentModel;

namespace HardwareExplorer
{
    public class EnumDescConverter : EnumConverter
    {
        public static string GetEnumDescription(Enum value)
        {
            DescriptionAttribute[] attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes.Length == 0)
            {
                return value.ToString();
            }
            // Only the first DescriptionAttribute counts, and passing false means inherited
            // attributes are not searched.
            return attributes[0].Description;
        }

        public static string GetEnumDescription(Type value, string name)
        {
            DescriptionAttribute[] attributes = (DescriptionAttribute[])value.GetField(name).GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes.Length == 0)
            {
                return name;
            }
            return attributes[0].Description;
        }

        public static object GetEnumValue(Type value, string description)
        {
            foreach (FieldInfo field in value.GetFields())
            {
                DescriptionAttribute[] attributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
                // The description is tested before the name for each field, and fields are visited
                // in order, so the first field whose description or name equals the text wins.
                if (attributes.Length != 0 && attributes[0].Description == description)
                {
                    // The argument passed to GetValue is ignored for static fields such as enum
                    // members, so this returns the member's value.
                    return field.GetValue(field.Name);
                }
                if (field.Name == description)
                {
                    return field.GetValue(field.Name);
                }
            }
            // Text that matches no member is returned unchanged as a string, not as an enum value.
            return description;
        }

        public EnumDescConverter(Type type)
            : base(type)
        {
            // The name and description lookups below all use the EnumType stored by the base.
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            Enum enumValue = (value as Enum);
            // For example, a member Fast marked [Description("High speed")] converts to "High
            // speed", while a member without a description converts to its name.
            if (enumValue != null && destinationType == typeof(string))
            {
                return GetEnumDescription(enumValue);
            }

            string stringValue = (value as string);
            if (stringValue != null && destinationType == typeof(string))
            {
                // A string is taken to be a member name and is turned into that member's
                // description.
                return GetEnumDescription(EnumType, stringValue);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string s = (value as string);
            if (s != null)
            {
                return GetEnumValue(EnumType, s);
            }
            Enum e = (value as Enum);
            if (e != null)
            {
                // An enum passed to ConvertFrom comes back as its description string, not as an
                // enum.
                return GetEnumDescription(e);
            }
            return base.ConvertFrom(context, culture, value);
        }


        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            FieldInfo[] fi = EnumType.GetFields();

            ArrayList objList = new ArrayList(fi.Length);
            foreach (FieldInfo field in fi)
            {
                DescriptionAttribute[] attributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
                // Members without a description are left out of the drop-down list, although
                // ConvertFrom still accepts their names.
                if (attributes.Length != 0)
                {
                    objList.Add(field.GetValue(field.Name));
                }
            }
            return new StandardValuesCollection(objList);
        }
    }
}
