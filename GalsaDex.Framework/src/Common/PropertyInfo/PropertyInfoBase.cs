/*
 * Supplies component-model metadata for an object by handing each ICustomTypeDescriptor query to
 * TypeDescriptor for this same instance, while replacing its property list with
 * PropertyInfoDescriptor wrappers sorted by PropertyInfoDescriptorComparer. Both GetProperties
 * overloads build the wrapped list on first call and store it in one shared field, so later calls
 * return that same collection.
 */
using System;
using System.Collections;
using System.ComponentModel;
namespace GalsaDex.Framework.Common.PropertyInfo
{
	/// <summary>
	/// Summary description for PropertyInfoBase.
	/// </summary>
	public class PropertyInfoBase : ICustomTypeDescriptor
	{
		/// <summary>
		/// Cache shared by both GetProperties overloads; once set, it is returned whatever
		/// attributes are passed later, so whichever overload runs first decides its contents.
		/// </summary>
		PropertyDescriptorCollection _properties;
		public PropertyInfoBase()
		{
		}

		public string GetClassName()
		{
			// Passing true skips this object's own ICustomTypeDescriptor implementation, which
			// keeps these delegating calls from recursing back into this class.
			return TypeDescriptor.GetClassName(this, true);
		}
		
		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}
		
		public string GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}
		
		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}
		
		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent    (this, true);
		}
		
		public PropertyDescriptor GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty    (this, true);
		}
		
		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}
		
		public  EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}
		
		public EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}


		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			if (_properties == null)
			{
				PropertyDescriptorCollection baseProps =     TypeDescriptor.GetProperties(this, attributes, true);
				
				ArrayList props = new ArrayList();
				foreach(PropertyDescriptor pd in baseProps)
				{
					props.Add(new PropertyInfoDescriptor(pd));
				}
				
				PropertyInfoDescriptorComparer comp = new PropertyInfoDescriptorComparer();
				// Sorting happens once, before the collection is stored, so property grids and
				// Operation's XML serialization both see properties in the comparer's order.
				props.Sort(comp);

				PropertyInfoDescriptor[] newProps= (PropertyInfoDescriptor[])props.ToArray(typeof(PropertyInfoDescriptor));
				_properties = new PropertyDescriptorCollection(newProps);
			}
			return _properties;
		}

		public PropertyDescriptorCollection GetProperties()
		{
			if (_properties == null)
			{
				PropertyDescriptorCollection baseProps =     TypeDescriptor.GetProperties(this, true);
				
				_properties = new PropertyDescriptorCollection(null);
				foreach(PropertyDescriptor pd in baseProps)
				{
					_properties.Add(new PropertyInfoDescriptor(pd));
				}
				
				PropertyInfoDescriptorComparer comp = new PropertyInfoDescriptorComparer();
				_properties = _properties.Sort(comp);
			}
			return _properties;
		}

		public Object GetPropertyOwner(PropertyDescriptor pd)
		{
			// Returning this tells callers to read and write property values on this instance
			// itself.
			return this;
		}
		
		
	}
}
