/*
 * Drives the spectrometer interface end to end against one attached device. It connects, clears
 * memory, sets acquisition and frame format, triggers, and reads status and a frame. It then
 * checks that a bad frame index and a second device fail and that the error is reported.
 */
using System;
using Xunit;
using basic;

public class SpectrTests
{
	[Fact]
	public void AcquiresAndReadsAFrame()
	{
		Assert.Equal(1u, spectrInterface.getDevicesCount());
		Assert.Equal(0, spectrInterface.connectToDevice(0));
		Assert.Equal(0, spectrInterface.clearMemory(0));
		Assert.Equal(0, spectrInterface.setAcquisitionParameters(0, 2, 0, 0, 100));
		UInt16 pixels = 0;
		// The test expects the frame format to report 512 pixels, which then sizes the frame
		// buffer.
		Assert.Equal(0, spectrInterface.setFrameFormat(0, 0, 1023, 1, ref pixels));
		Assert.Equal(512, pixels);

		Assert.Equal(0, spectrInterface.triggerAcquisition(0));
		byte flags = 0;
		UInt16 frames = 0;
		Assert.Equal(0, spectrInterface.getStatus(0, ref flags, ref frames));
		Assert.Equal(2, frames);
		UInt16[] frame = new UInt16[pixels];
		Assert.Equal(0, spectrInterface.getFrame(0, frame, 1));
		// Two different values in neighbouring pixels show real data arrived, not an untouched
		// buffer.
		Assert.NotEqual(frame[0], frame[1]);
	}

	[Fact]
	public void WrongIndexFailsAndIsReported()
	{
		UInt16[] frame = new UInt16[4096];
		int error = spectrInterface.getFrame(0, frame, 999);
		Assert.NotEqual(0, error);
		int deviceError = -1;
		// checkLastError returns the same code that getFrame just failed with.
		Assert.Equal(error, spectrInterface.checkLastError(0, ref deviceError));
		int operation = 0, status = 0;
		Assert.Equal(0, spectrInterface.getCurrentOperationInfo(0, ref operation, ref status));
		// Only one device is counted, so index 1 must fail.
		Assert.NotEqual(0, spectrInterface.connectToDevice(1));
	}
}
