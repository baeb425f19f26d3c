/*
 * Declares the managed entry points into the native spectrlib_shared_wrapper.dll, through which a
 * spectrometer module chosen by a zero-based-style unsigned device index is counted, connected,
 * configured, triggered, read out and its Flash memory accessed. Every call goes straight to
 * native code with the Cdecl convention, and all but getDevicesCount return an int result code,
 * which checkLastError can follow up with a hardware error code. Values the library reports come
 * back through ref parameters that the caller must declare and initialise beforehand. Frame and
 * Flash data travel through caller-allocated arrays, so getFrame needs a UInt16 buffer of at least
 * the pixel count reported by getFrameFormat or setFrameFormat, and readFlash or writeFlash a byte
 * buffer of at least bytesToRead entries.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

///
/// C# header file for Spectral Library functions.
/// 

namespace basic
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Holds no state; each static extern method is bound on first call to the export of the same
    /// name, so a missing DLL raises DllNotFoundException and a missing export raises
    /// EntryPointNotFoundException at that call rather than at load. The parameter types and the
    /// Cdecl convention must match the native signatures exactly, because a mismatch in width (for
    /// example UInt16 against UInt32) or in convention corrupts the arguments or the stack without
    /// any managed error. The UInt16[] and byte[] arguments are blittable, so the marshaller pins
    /// them and the native side writes straight into the caller's array, with no length check on
    /// the managed side.
    /// </summary>
    public class spectrInterface
    {
        /// <summary>
        /// Returns number of recognized SpectraPink modules
        /// </summary>
        [DllImport("spectrlib_shared_wrapper.dll",
                    CallingConvention = CallingConvention.Cdecl)]
        public static extern uint getDevicesCount();
        /// <summary>
        /// Return current pending operation code and status.
        /// </summary>
        /// <param name="deviceIndex">index of the camera</param>
        /// <param name="operationCode">pending operation code (code listed in the manual)</param>
        /// <returns>whether function executed successfully</returns>
        [DllImport("spectrlib_shared_wrapper.dll",
                    CallingConvention = CallingConvention.Cdecl)]
        public static extern int getCurrentOperationInfo(
        uint deviceIndex,
        ref int operationCode,
        ref int operationStatus);
        // Check result code and read hardware error code (device error is only valid if a hardware error occurred)
        [DllImport("spectrlib_shared_wrapper.dll",
                    CallingConvention = CallingConvention.Cdecl)]
        public static extern int checkLastError(
        uint deviceIndex,
        ref int deviceError);
        // Connect to SpectraPink module
        [DllImport("spectrlib_shared_wrapper.dll",
                    CallingConvention = CallingConvention.Cdecl)]
        public static extern int connectToDevice(uint deviceIndex);
        // Set acquisition parameters
        [DllImport("spectrlib_shared_wrapper.dll",
                    CallingConvention = CallingConvention.Cdecl)]
        public static extern int setAcquisitionParameters(
        uint deviceIndex,
        UInt16 numOfScans,
        UInt16 numOfBlankScans,
        byte scanMode,
        UInt32 timeOfExposure);
        // Read device status (and flags) and the number of frames in memory.
        [DllImport("spectrlib_shared_wrapper.dll",
                    CallingConvention = CallingConvention.Cdecl)]
        public static extern int getStatus(
        uint deviceIndex,
        ref byte statusFlags,
        ref UInt16 framesInMemory);
        // Read frame format
        [DllImport("spectrlib_shared_wrapper.dll",
                    CallingConvention = CallingConvention.Cdecl)]
        public static extern int getFrameFormat(
        uint deviceIndex,
        ref UInt16 numOfStartElement,
        ref UInt16 numOfEndElement,
        ref byte reductionMode,
        ref UInt16 numOfPixelsInFrame);
        // Set frame format
        [DllImport("spectrlib_shared_wrapper.dll",
                    CallingConvention = CallingConvention.Cdecl)]
        public static extern int setFrameFormat(
        uint deviceIndex,
        UInt16 numOfStartElement,
        UInt16 numOfEndElement,
        byte reductionMode,
        ref UInt16 numOfPixelsInFrame);
        // Trigger single acquisition
        [DllImport("spectrlib_shared_wrapper.dll",
                    CallingConvention = CallingConvention.Cdecl)]
        public static extern int triggerAcquisition(uint deviceIndex);
        // Clear frame buffer (memory)
        [DllImport("spectrlib_shared_wrapper.dll",
                    CallingConvention = CallingConvention.Cdecl)]
        public static extern int clearMemory(uint deviceIndex);
        // Read acquired frame
        [DllImport("spectrlib_shared_wrapper.dll",
                    CallingConvention = CallingConvention.Cdecl)]
        public static extern int getFrame(uint deviceIndex,
        UInt16[] framePixelsBuffer,
        UInt16 numOfFrame);

        // Read acquisition parameters
        [DllImport("spectrlib_shared_wrapper.dll",
                    CallingConvention = CallingConvention.Cdecl)]
        public static extern int getAcquisitionParameters(
        uint deviceIndex,
        ref UInt16 numOfScans,
        ref UInt16 numOfBlankScans,
        ref byte scanMode,
        ref UInt32 timeOfExposure);
        // Erase Flash memory sector before writing
        [DllImport("spectrlib_shared_wrapper.dll",
                    CallingConvention = CallingConvention.Cdecl)]
        public static extern int eraseFlash(uint deviceIndex);
        // Read bytes from Flash memory
        [DllImport("spectrlib_shared_wrapper.dll",
                    CallingConvention = CallingConvention.Cdecl)]
        public static extern int readFlash(
        uint deviceIndex,
        byte[] buffer,
        uint absoluteOffset,
        uint bytesToRead);
        // Write bytes to Flash memory
        [DllImport("spectrlib_shared_wrapper.dll",
                    CallingConvention = CallingConvention.Cdecl)]
        public static extern int writeFlash(    uint deviceIndex,
                                                byte[] buffer,
                                                uint absoluteOffset,
                                                uint bytesToRead);

    }
}
