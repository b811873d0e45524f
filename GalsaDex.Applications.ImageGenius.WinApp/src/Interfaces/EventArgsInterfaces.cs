/*
 * Read-only event payloads, declared as interfaces exposing only getters: a pipeline with its
 * finished-run arguments, a thrown exception, loaded licence information, a loaded operation, or
 * an image source.
 */
using System;
using GalsaDex.Framework.Common.Licencing;
using GalsaDex.Framework.Imaging.ImageProcessing.Events;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Applications.ImageGenius.Interfaces
{
	public interface IPipelineEventArgs
	{
		IPipeline Pipeline { get; }
		FinishedProcessingEventArgs RunnerEventArgs { get; }
	}

	public interface IExceptionEventArgs
	{
		Exception Exception { get; }
	}

	public interface ILicenceFileLoadedEventArgs
	{
		LicenceInformation LicenceInformation { get; }
	}

	public interface IOperationLoadedEventArgs
	{
		IOperation Operation { get; }
	}

	public interface IImageSourceLoadedEventArgs
	{
		IImageSource ImageSource { get; }
	}
}
