/*
 * Event argument classes that each carry one or two values, set in the constructor and read-only
 * to others afterwards. Each also implements its matching interface, so handlers can be written
 * against the interfaces.
 */
using System;
using GalsaDex.Framework.Common.Licencing;
using GalsaDex.Framework.Imaging.ImageProcessing.Events;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Applications.ImageGenius.Interfaces;

namespace GalsaDex.Applications.ImageGenius
{
	public class PipelineEventArgs : EventArgs, IPipelineEventArgs
	{
		/// <summary>
		/// ImageGeniusApplication.RunPipeline builds this from the runner's Finished event, on the
		/// run's thread, pairing the pipeline with the runner's own finish arguments.
		/// </summary>
		public PipelineEventArgs(IPipeline pipeline, FinishedProcessingEventArgs runnerEventArgs) { Pipeline = pipeline; RunnerEventArgs = runnerEventArgs; }
		public IPipeline Pipeline { get; private set; }
		public FinishedProcessingEventArgs RunnerEventArgs { get; private set; }
	}

	public class ExceptionEventArgs : EventArgs, IExceptionEventArgs
	{
		/// <summary>
		/// Used to report an exception that escapes the runner on a pipeline thread.
		/// </summary>
		public ExceptionEventArgs(Exception exception) { Exception = exception; }
		public Exception Exception { get; private set; }
	}

	public class LicenceFileLoadedEventArgs : EventArgs, ILicenceFileLoadedEventArgs
	{
		/// <summary>
		/// Raised by LoadLicenceFile only after the licence read has returned a non-null result.
		/// </summary>
		public LicenceFileLoadedEventArgs(LicenceInformation licenceInformation) { LicenceInformation = licenceInformation; }
		public LicenceInformation LicenceInformation { get; private set; }
	}

	public class OperationLoadedEventArgs : EventArgs, IOperationLoadedEventArgs
	{
		public OperationLoadedEventArgs(IOperation operation) { Operation = operation; }
		public IOperation Operation { get; private set; }
	}

	public class ImageSourceLoadedEventArgs : EventArgs, IImageSourceLoadedEventArgs
	{
		public ImageSourceLoadedEventArgs(IImageSource imageSource) { ImageSource = imageSource; }
		public IImageSource ImageSource { get; private set; }
	}
}
