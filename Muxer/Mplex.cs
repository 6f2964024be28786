using System;

using int32_t = System.Int32;
using int64_t = System.Int64;
using uint32_t = System.UInt32;
using uint64_t = System.UInt64;

namespace Muxer
{
    public class Mplex
    {
        public enum ePrintType
        {
            None     = 0,    /** Not defined */
            Debug    = 1,    /** A debug message. */
            Info     = 2,    /** Information. */
            Warn     = 3,    /** A warning message. */
            Error    = 4,    /** An error message. */
            Header   = 5,    /** The header banner. */
            Progress = 6     /** Progress reports. */
        };

        /** Callback function to print status messages. */
        public delegate void delPrintMessage(ePrintType e_Type, string s_Message);
        /// <summary>
        /// Static, so one handler serves every Mplex instance; assigning replaces any earlier
        /// handler instead of adding to it.
        /// </summary>
        public static delPrintMessage CallbackPrintMessage;
        private unsafe Multiplexor* mi_Mux;           /** Multiplexer object */

        /**
         * Multiplex with the option letters in s_Options, each taking the value at the same index
         * of as_Values. Returns when the multiplexer has ended or was aborted.
         */
        public unsafe void Execute(string s_Options, string[] as_Values)
        {
            mi_Mux = Module.Multiplexor_New(s_Options, as_Values);
            try
            {
                Module.Multiplexor_Multiplex(mi_Mux, CallbackPrintMessage);
            }
            finally
            {
                Multiplexor* mux = mi_Mux;
                mi_Mux = null;
                Module.Multiplexor_Delete(mux);
            }
        }

        /**
         * Abort the multiplexing process as soon as possible.
         */
        public unsafe void AbortMuxing()
        {
            // Both calls do nothing while no native multiplexer exists, so calling them before a
            // job starts or after it ends is harmless and the request is simply dropped.
            if(mi_Mux != null)
                Module.Multiplexor_AbortMuxing(mi_Mux);
        }

        /**
         * Set the amount of CPU time the multiplexing thread is allowed to use, in percent.
         */
        public unsafe void SetCpuLoad(int s32_Percent)
        {
			// The percentage is passed on unchecked; its valid range is left to the native side.
			if(mi_Mux != null)
                Module.Multiplexor_SetCpuLoad(mi_Mux, s32_Percent);
        }
    };
};
