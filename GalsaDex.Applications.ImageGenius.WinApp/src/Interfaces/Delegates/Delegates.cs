/*
 * Event handler signatures for the application. Each passes the sender and one of the
 * event-argument interfaces instead of an EventArgs subclass.
 */
namespace GalsaDex.Applications.ImageGenius.Interfaces.Delegates
{
	public delegate void PipelineEventHandler(object sender, IPipelineEventArgs e);
	public delegate void ExceptionEventHandler(object sender, IExceptionEventArgs e);
	public delegate void LicenceFileLoadedEventHandler(object sender, ILicenceFileLoadedEventArgs e);
	public delegate void OperationLoadedEventHandler(object sender, IOperationLoadedEventArgs e);
	public delegate void ImageSourceLoadedEventHandler(object sender, IImageSourceLoadedEventArgs e);
}
