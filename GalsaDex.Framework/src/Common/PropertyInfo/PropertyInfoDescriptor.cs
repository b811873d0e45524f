/*
 * Lets a property grid show a property under the name, description, category and converter from
 * its PropertyInfoAttribute, while every read, write, reset and serialization check goes straight
 * to the wrapped descriptor. The constructor looks up the attribute once. Each display getter
 * falls back to the wrapped descriptor when the property has no attribute. The comparer orders
 * these descriptors by the attribute's Ordinal, so a caller can sort a collection of them into
 * that order.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace GalsaDex.Framework.Common.PropertyInfo
{
    /// <summary>
    /// Wraps a property's descriptor so that a grid or property panel shows the name,
    /// description, category and converter given by its PropertyInfoAttribute. Values are read and
    /// written through the wrapped descriptor.
    /// </summary>
    public class PropertyInfoDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// Receives every value call and supplies the component type, property type and read-only
        /// flag unchanged.
        /// </summary>
        private PropertyDescriptor _descriptor;
        /// <summary>
        /// Null when the property carries no PropertyInfoAttribute; every getter below checks for
        /// this before using it.
        /// </summary>
        private PropertyInfoAttribute _info;

        public PropertyInfoDescriptor(PropertyDescriptor descriptor)
            : base(descriptor)
        {
            _descriptor = descriptor;
            // Only the first PropertyInfoAttribute found is kept; any later one is ignored.
            foreach (Attribute attribute in descriptor.Attributes)
            {
                if (attribute is PropertyInfoAttribute)
                {
                    _info = (PropertyInfoAttribute)attribute;
                    break;
                }
            }
        }

        /// <summary>
        /// The attribute's ordinal, or 0 for a property without one.
        /// </summary>
        public int Ordinal
        {
            get { return _info == null ? 0 : _info.Ordinal; }
        }

        public override string DisplayName
        {
            get { return _info == null ? _descriptor.DisplayName : _info.DisplayName; }
        }

        public override string Description
        {
            get { return _info == null ? _descriptor.Description : _info.Description; }
        }

        public override string Category
        {
            get { return _info == null ? _descriptor.Category : _info.Category; }
        }

        public override TypeConverter Converter
        {
            // Falls back to the wrapped converter both when there is no attribute and when the
            // attribute gives no converter, so a null converter on the attribute never hides the
            // wrapped one.
            get { return _info == null || _info.Converter == null ? _descriptor.Converter : _info.Converter; }
        }

        public override Type ComponentType
        {
            get { return _descriptor.ComponentType; }
        }

        public override bool IsReadOnly
        {
            get { return _descriptor.IsReadOnly; }
        }

        public override Type PropertyType
        {
            get { return _descriptor.PropertyType; }
        }

        public override bool CanResetValue(object component)
        {
            return _descriptor.CanResetValue(component);
        }

        /// <summary>
        /// The value comes from the wrapped descriptor, so the attribute changes only how the
        /// property is shown, not what it holds.
        /// </summary>
        public override object GetValue(object component)
        {
            return _descriptor.GetValue(component);
        }

        public override void ResetValue(object component)
        {
            _descriptor.ResetValue(component);
        }

        public override void SetValue(object component, object value)
        {
            _descriptor.SetValue(component, value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return _descriptor.ShouldSerializeValue(component);
        }
    }

    /// <summary>
    /// Orders PropertyInfoDescriptors by their attribute's ordinal.
    /// </summary>
    public class PropertyInfoDescriptorComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            // Both arguments must be PropertyInfoDescriptors, or the cast throws. A property
            // without the attribute has ordinal 0, so it sorts before any positive ordinal: for
            // example, ordinals 3, 0 and 1 sort as 0, 1, 3.
            return ((PropertyInfoDescriptor)x).Ordinal.CompareTo(((PropertyInfoDescriptor)y).Ordinal);
        }
    }
}
