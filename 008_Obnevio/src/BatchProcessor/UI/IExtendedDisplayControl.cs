/*
 * Let callers reach a display's image or text control and see whether the current layout shows it.
 */
using Obnevio.UI;

namespace Obnevio.BatchProcessor.UI
{
	public interface IExtendedImageViewer
	{
		ImageControl ImageControl
		{
			get;
		}
		bool ImageControlVisible
		{
			get;
		}
	}

	public interface IExtendedTextViewer
	{
		TextControl TextControl
		{
			get;
		}
		bool TextControlVisible
		{
			get;
		}
	}
}
