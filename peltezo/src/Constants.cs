/*
 * Shared constant values: four silicon version codes, the FAIL_RET and SUCCESS results that the
 * public DosCommandSet methods return, image and tool file names, and UART and transfer error
 * codes.
 */
using System;

namespace peltezo
{
    class Constants
    {
        /*
         * GS2011 Silicon version 
         */
        public const String SILICON_A0 = "00";
        public const String SILICON_B0 = "01";
        public const String SILICON_C1 = "02";
        public const String SILICON_D1 = "03";

        /// <summary>
        /// DosCommandSet starts its results at FAIL_RET and returns SUCCESS only when the flasher
        /// ends with exit code 0.
        /// </summary>
        public const int FAIL_RET = -1;
        public const int SUCCESS = 1;

        public const String WEB_IMAGE = "web_image.bin";
        public const String EXTERNAL_FLASH_IMAGE = "ExternalFlashImage.bin";
        public const String CONTROL_BLOCK = "controlblock.bin";
        /// <summary>
        /// Begins with a backslash, unlike the other file names, so it is meant to be appended
        /// straight after a folder path.
        /// </summary>
        public const String WTOOL = "\\data\\wtool.bin";

        public const int ERROR_SUCCESS = 1;
        public const int ERROR_UART_INCOMPLETE = -10;
        public const int ERROR_UART_TIMEOUT = -11;
        public const int ERROR_UART_MALFORMED_HDR = -12;
        /// <summary>
        /// These are positive and written in hex, unlike the negative UART codes above.
        /// </summary>
        public const int ERROR_XFER_SRC_INVALID = 0x100;
        public const int ERROR_XFER_DST_INVALID = 0x101;
    }
}
