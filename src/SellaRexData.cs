using System;
using System.Collections.Generic;
using RaltaLia.Acq;
using RaltaLia.Acq.Data;
using RaltaLia.Instruments.SellaRex;
using System.Collections;

namespace RaltaLia.Instruments.SellaRex
{
    /// <summary>
    /// Defines a class which contains information coming from a SellaRex
    /// </summary>
    [Serializable]
    class SellaRexData : LVAcqData
    {
        /// <summary>
        /// 16 bytes hold one channel of four 4-byte floats.
        /// </summary>
        private const Int32 NB_BYTES = 16;
          

        /// <summary>
        /// Constructor
        /// </summary>
        public SellaRexData() :
            base(LVAcqDataType.SellaRex_DATA, NB_BYTES)
        {

        }
        
        /// <summary>
        /// Clean clone of the entity
        /// </summary>
        /// <returns>A clone</returns>
        public override object Clone()
        {
            SellaRexData clone = new SellaRexData();
            // The byte buffer is copied, so the clone does not share storage with this instance.
            this.mData.CopyTo(clone.mData, 0);
            return clone;
        }
        public ArrayList GetAllChannels()
        {
            ArrayList channels = new ArrayList();

            // Only channel 0 exists, so the list always holds a single float[4].
            for (Int32 iChannel = 0; iChannel < 1; iChannel++)
            {
                channels.Add(GetData(iChannel));//This GetData is the private method below, NOT the base method!!
            }

            return channels;
        }
        unsafe private float[] GetData(Int32 channel)
        {
            float val = 0;
            Int32 nbMeasures = 4;
            float[] array = new float[nbMeasures];
            Int32 index;

            // Any channel of 1 or more returns four zeros.
            if (channel < 1) // Because it is a one channel application
            {
                for (Int32 iMeasure = 0; iMeasure < nbMeasures; iMeasure++)
                {
                    // Four bytes per measure and 16 per channel; measure 2 of channel 0 starts at
                    // byte 8.
                    index = (iMeasure * 4) + (channel * NB_BYTES);
                    // Pinning the buffer reads the float in machine byte order.
                    fixed (Byte* pb = &mData[index])
                    { val = *(float*)pb; }
                    array.SetValue(val, iMeasure);
                }
            }
            return array;
        }
     
    }
}
