/*
 * STAND-IN for FTDI's FTD2XX driver (FTD2XX.dll), its USB-serial devices and the board on their
 * CBUS pins: hardware we can't have here. It exports only the functions soldaLor calls, with the
 * signatures and FT_STATUS codes soldaLor.cs declares. The attached devices are the COM numbers
 * listed in FTD2XX_COMPORTS (say "3,7"); unset or empty means no devices. Each pin write that
 * FT_SetBitMode gets is printed on stderr, so a run shows the pulse the board would see.
 *
 * Built as libFTD2XX.so beside soldaLor.exe: gcc -shared -fPIC -o libFTD2XX.so ftd2xx.c
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef unsigned int DWORD;
typedef unsigned char UCHAR;
typedef int FT_STATUS;

/* The first codes of soldaLor.cs's FT_STATUS, in its order. */
enum
{
	FT_OK = 0,
	FT_INVALID_HANDLE,
	FT_DEVICE_NOT_FOUND,
	FT_DEVICE_NOT_OPENED,
	FT_IO_ERROR,
	FT_INSUFFICIENT_RESOURCES,
	FT_INVALID_PARAMETER,
	FT_INVALID_BAUD_RATE
};

#define FT_LIST_NUMBER_ONLY 0x80000000
#define FT_PURGE_RX 1
#define FT_PURGE_TX 2
#define MAX_DEVICES 16
/* Handles are the device index plus this base, so that no handle is 0. */
#define HANDLE_BASE 0x100

typedef struct
{
	DWORD comPort;
	int isOpen;
	DWORD baudRate;
	DWORD readTimeout;
	DWORD writeTimeout;
	UCHAR pins;
	UCHAR bitMode;
} Device;

static Device devices[MAX_DEVICES];
static DWORD deviceCount = 0;
static int devicesRead = 0;

/* Reads the attached devices from FTD2XX_COMPORTS once. */
static void readDevices(void)
{
	const char *list = getenv("FTD2XX_COMPORTS");
	char *end;

	if (devicesRead)
		return;
	devicesRead = 1;
	while (list != NULL && *list != '\0' && deviceCount < MAX_DEVICES)
	{
		unsigned long comPort = strtoul(list, &end, 10);
		if (end == list)
		{
			fprintf(stderr, "FTD2XX stand-in: bad FTD2XX_COMPORTS at \"%s\"\n", list);
			break;
		}
		memset(&devices[deviceCount], 0, sizeof(Device));
		devices[deviceCount++].comPort = (DWORD)comPort;
		list = (*end == ',') ? end + 1 : end;
	}
}

/* The open device a handle names, or NULL. */
static Device *openDevice(DWORD handle)
{
	if (handle < HANDLE_BASE || handle - HANDLE_BASE >= deviceCount || !devices[handle - HANDLE_BASE].isOpen)
		return NULL;
	return &devices[handle - HANDLE_BASE];
}

FT_STATUS FT_ListDevices(void *pvArg1, void *pvArg2, DWORD dwFlags)
{
	(void)pvArg2;
	readDevices();
	if (dwFlags != FT_LIST_NUMBER_ONLY || pvArg1 == NULL)
		return FT_INVALID_PARAMETER;
	*(DWORD *)pvArg1 = deviceCount;
	return FT_OK;
}

FT_STATUS FT_Open(DWORD deviceNumber, DWORD *pHandle)
{
	readDevices();
	if (deviceNumber >= deviceCount)
		return FT_DEVICE_NOT_FOUND;
	if (devices[deviceNumber].isOpen)
		return FT_DEVICE_NOT_OPENED;
	devices[deviceNumber].isOpen = 1;
	*pHandle = HANDLE_BASE + deviceNumber;
	return FT_OK;
}

FT_STATUS FT_Close(DWORD handle)
{
	Device *device = openDevice(handle);
	if (device == NULL)
		return FT_INVALID_HANDLE;
	device->isOpen = 0;
	return FT_OK;
}

FT_STATUS FT_GetComPortNumber(DWORD handle, DWORD *pComPort)
{
	Device *device = openDevice(handle);
	if (device == NULL)
		return FT_INVALID_HANDLE;
	*pComPort = device->comPort;
	return FT_OK;
}

FT_STATUS FT_SetBaudRate(DWORD handle, DWORD baudRate)
{
	Device *device = openDevice(handle);
	if (device == NULL)
		return FT_INVALID_HANDLE;
	if (baudRate == 0)
		return FT_INVALID_BAUD_RATE;
	device->baudRate = baudRate;
	return FT_OK;
}

FT_STATUS FT_Purge(DWORD handle, DWORD mask)
{
	if (openDevice(handle) == NULL)
		return FT_INVALID_HANDLE;
	if (mask == 0 || (mask & ~(DWORD)(FT_PURGE_RX | FT_PURGE_TX)) != 0)
		return FT_INVALID_PARAMETER;
	return FT_OK;
}

FT_STATUS FT_SetTimeouts(DWORD handle, DWORD readTimeout, DWORD writeTimeout)
{
	Device *device = openDevice(handle);
	if (device == NULL)
		return FT_INVALID_HANDLE;
	device->readTimeout = readTimeout;
	device->writeTimeout = writeTimeout;
	return FT_OK;
}

FT_STATUS FT_SetBitMode(DWORD handle, UCHAR mask, UCHAR mode)
{
	Device *device = openDevice(handle);
	if (device == NULL)
		return FT_INVALID_HANDLE;
	device->pins = mask;
	device->bitMode = mode;
	fprintf(stderr, "FTD2XX stand-in: COM%u pins 0x%02X mode 0x%02X\n", device->comPort, mask, mode);
	fflush(stderr);
	return FT_OK;
}
