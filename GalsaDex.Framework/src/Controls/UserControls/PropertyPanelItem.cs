using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

using GalsaDex.Framework.Controls.ColourPicker;

namespace GalsaDex.Framework.Controls.UserControls
{
	/// <summary>
	/// Class that implements ITypeDescriptorContext and IServiceProvider and is used to manage the
	/// editor control being shown for each object property
	/// </summary>
	public class PropertyPanelItem : ITypeDescriptorContext, IServiceProvider
	{
		/// <summary>
		/// The container the object and the property belongs to
		/// </summary>
		private IContainer _container = null;

		/// <summary>
		/// The instance of the object the property belongs to
		/// </summary>
		private object _instance = null;

		/// <summary>
		/// Property decriptor for the item
		/// </summary>
		private PropertyDescriptor _descriptor = null;

		/// <summary>
		/// Service container
		/// </summary>
		private ServiceContainer _service = new ServiceContainer();

		/// <summary>
		/// The control created for the display of the element
		/// </summary>
		private System.Windows.Forms.Control _control = null;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="container">The container the object and the property belongs to</param>
		/// <param name="instance">The instance of the object the property belongs to</param>
		/// <param name="descriptor">The property descriptor for the property</param>
		/// <param name="control">The editor control that will be displayed</param>
		public PropertyPanelItem(IContainer container,
								object instance,
								PropertyDescriptor descriptor,
								System.Windows.Forms.Control control)
		{
			// The arguments are stored as given and may be null. Container, Instance and
			// PropertyDescriptor return them to type converters and editors.
			_container = container;
			_instance = instance;
			_descriptor = descriptor;
			_control = control;
		}

		/// <summary>
		/// Gets or sets the control that was created for the display of the element
		/// </summary>
		public System.Windows.Forms.Control Control
		{
			get { return _control; }
			// Can be replaced after construction, e.g. when a different editor control is created
			// for the property.
			set { _control = value; }
		}

		#region ITypeDescriptorContext Members

		/// <summary>
		/// Implements the OnComponentChanged method of the ITypeDescriptorContext interface
		/// </summary>
		public void OnComponentChanged()
		{
		}

		/// <summary>
		/// Implements the Container property of the ITypeDescriptorContext interface
		/// </summary>
		public IContainer Container
		{
			get { return _container; }
		}

		/// <summary>
		/// Implements the OnComponentChanging method of the ITypeDescriptorContext interface
		/// </summary>
		/// <returns>Always false</returns>
		public bool OnComponentChanging()
		{
			// Returning false tells callers that the change may not go ahead. Nothing is raised,
			// because OnComponentChanged is empty.
			return false;
		}

		/// <summary>
		/// Implements the Instance property of the ITypeDescriptorContext interface
		/// </summary>
		public object Instance
		{
			get { return _instance; }
		}

		/// <summary>
		/// Implements the PropertyDescriptor property of the ITypeDescriptorContext interface
		/// </summary>
		public PropertyDescriptor PropertyDescriptor
		{
			get { return _descriptor; }
		}

		#endregion

		#region IServiceProvider Members

		/// <summary>
		/// Implements the GetService function of the IServiceProvider interface
		/// </summary>
		/// <param name="serviceType">The type of the service</param>
		/// <returns>The service from the service container</returns>
		public object GetService(Type serviceType)
		{
			// The service container starts empty and nothing is added to it here, so lookups get
			// whatever ServiceContainer returns for a type that is not registered.
			return _service.GetService(serviceType);
		}

		#endregion

	}
}
