/*
 * Stand-in for the native spectrlib_shared_wrapper library of the spectral camera modules
 * (src/Basic/spectrInterface.cs). No device is attached here: this file simulates one module
 * in memory. Built with gcc into libspectrlib_shared_wrapper.so by src/Basic/Basic.csproj.
 *
 * Every call returns 0 on success, else an error code that checkLastError reports again:
 * 1 wrong device index, 2 not connected, 3 bad parameter, 4 frame memory full or frame not
 * in memory, 5 flash range outside the flash.
 */
#include <stdint.h>
#include <string.h>

#define MAX_PIXELS 4096
#define MAX_FRAMES 64
#define FLASH_SIZE 65536

static int connected, lastResult, lastOperation, operationStatus;
static uint16_t numOfScans = 1, numOfBlankScans, startElement, endElement = MAX_PIXELS - 1, pixels = MAX_PIXELS;
static uint8_t scanMode, reductionMode;
static uint32_t timeOfExposure = 10;
static uint16_t frames[MAX_FRAMES][MAX_PIXELS], framesInMemory;
static uint8_t flash[FLASH_SIZE];

/* Checks the index and the connection, and notes the operation; returns its result code. */
static int begin(unsigned int deviceIndex, int operation, int needConnection)
{
    lastOperation = operation;
    operationStatus = 0;
    if (deviceIndex != 0)
        return lastResult = 1;
    if (needConnection && !connected)
        return lastResult = 2;
    return lastResult = 0;
}

static int done(int result)
{
    return lastResult = result;
}

unsigned int getDevicesCount(void)
{
    return 1;
}

int getCurrentOperationInfo(unsigned int deviceIndex, int *operationCode, int *status)
{
    if (deviceIndex != 0)
        return lastResult = 1;
    *operationCode = lastOperation;
    *status = operationStatus;
    return 0;
}

int checkLastError(unsigned int deviceIndex, int *deviceError)
{
    *deviceError = 0;
    return deviceIndex != 0 ? 1 : lastResult;
}

int connectToDevice(unsigned int deviceIndex)
{
    if (begin(deviceIndex, 1, 0))
        return lastResult;
    connected = 1;
    return 0;
}

int setAcquisitionParameters(unsigned int deviceIndex, uint16_t scans, uint16_t blankScans, uint8_t mode, uint32_t exposure)
{
    if (begin(deviceIndex, 2, 1))
        return lastResult;
    if (scans == 0)
        return done(3);
    numOfScans = scans;
    numOfBlankScans = blankScans;
    scanMode = mode;
    timeOfExposure = exposure;
    return 0;
}

int getAcquisitionParameters(unsigned int deviceIndex, uint16_t *scans, uint16_t *blankScans, uint8_t *mode, uint32_t *exposure)
{
    if (begin(deviceIndex, 3, 1))
        return lastResult;
    *scans = numOfScans;
    *blankScans = numOfBlankScans;
    *mode = scanMode;
    *exposure = timeOfExposure;
    return 0;
}

/* Reduction mode n joins 2^n neighbouring elements into one pixel. */
int setFrameFormat(unsigned int deviceIndex, uint16_t start, uint16_t end, uint8_t reduction, uint16_t *numOfPixelsInFrame)
{
    if (begin(deviceIndex, 4, 1))
        return lastResult;
    if (start > end || end >= MAX_PIXELS || reduction > 3)
        return done(3);
    startElement = start;
    endElement = end;
    reductionMode = reduction;
    pixels = (uint16_t)((end - start + 1) >> reduction);
    if (pixels == 0)
        pixels = 1;
    *numOfPixelsInFrame = pixels;
    return 0;
}

int getFrameFormat(unsigned int deviceIndex, uint16_t *start, uint16_t *end, uint8_t *reduction, uint16_t *numOfPixelsInFrame)
{
    if (begin(deviceIndex, 5, 1))
        return lastResult;
    *start = startElement;
    *end = endElement;
    *reduction = reductionMode;
    *numOfPixelsInFrame = pixels;
    return 0;
}

/* Puts numOfScans frames of made-up pixels, growing with the exposure, into memory. */
int triggerAcquisition(unsigned int deviceIndex)
{
    if (begin(deviceIndex, 6, 1))
        return lastResult;
    if (framesInMemory + numOfScans > MAX_FRAMES)
        return done(4);
    for (int f = 0; f < numOfScans; f++, framesInMemory++)
        for (int p = 0; p < pixels; p++)
            frames[framesInMemory][p] = (uint16_t)((startElement + (p << reductionMode)) * 7 + timeOfExposure * 3 + f);
    return 0;
}

int getStatus(unsigned int deviceIndex, uint8_t *statusFlags, uint16_t *numOfFrames)
{
    if (begin(deviceIndex, 7, 1))
        return lastResult;
    *statusFlags = 0;
    *numOfFrames = framesInMemory;
    return 0;
}

int getFrame(unsigned int deviceIndex, uint16_t *framePixelsBuffer, uint16_t numOfFrame)
{
    if (begin(deviceIndex, 8, 1))
        return lastResult;
    if (numOfFrame >= framesInMemory)
        return done(4);
    memcpy(framePixelsBuffer, frames[numOfFrame], pixels * sizeof(uint16_t));
    return 0;
}

int clearMemory(unsigned int deviceIndex)
{
    if (begin(deviceIndex, 9, 1))
        return lastResult;
    framesInMemory = 0;
    return 0;
}

int eraseFlash(unsigned int deviceIndex)
{
    if (begin(deviceIndex, 10, 1))
        return lastResult;
    memset(flash, 0xFF, FLASH_SIZE);
    return 0;
}

int readFlash(unsigned int deviceIndex, uint8_t *buffer, uint32_t absoluteOffset, uint32_t bytesToRead)
{
    if (begin(deviceIndex, 11, 1))
        return lastResult;
    if (absoluteOffset > FLASH_SIZE || bytesToRead > FLASH_SIZE - absoluteOffset)
        return done(5);
    memcpy(buffer, flash + absoluteOffset, bytesToRead);
    return 0;
}

int writeFlash(unsigned int deviceIndex, uint8_t *buffer, uint32_t absoluteOffset, uint32_t bytesToWrite)
{
    if (begin(deviceIndex, 12, 1))
        return lastResult;
    if (absoluteOffset > FLASH_SIZE || bytesToWrite > FLASH_SIZE - absoluteOffset)
        return done(5);
    memcpy(flash + absoluteOffset, buffer, bytesToWrite);
    return 0;
}
