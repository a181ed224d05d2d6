using System;
using RaltaLia.Acq;
using RaltaLia.Acq.Data;

namespace RaltaLia.Instruments.SellaRex
{
    /// <summary>
    /// Defines a class which contains information coming from the PMSG sensors of a SellaRex
    /// </summary>
    [Serializable]
    class SellaRexDataPmsg : LVAcqData
    {
        /// <summary>
        /// 16 bytes hold four 4-byte floats.
        /// </summary>
        private const Int32 NB_BYTES = 16;

        /// <summary>
        /// Constructor
        /// </summary>
        public SellaRexDataPmsg() :
            base(LVAcqDataType.SellaRex_PMSG_DATA, NB_BYTES)
        {

        }

        /// <summary>
        /// Clean clone of the entity
        /// </summary>
        /// <returns>A clone</returns>
        public override object Clone()
        {
            SellaRexDataPmsg clone = new SellaRexDataPmsg();
            this.mData.CopyTo(clone.mData, 0);
            return clone;
        }

        /// <summary>
        /// The four measures, read in machine byte order.
        /// </summary>
        public float[] GetAllData()
        {
            float[] array = new float[NB_BYTES / 4];
            for (Int32 iMeasure = 0; iMeasure < array.Length; iMeasure++)
            {
                array[iMeasure] = BitConverter.ToSingle(mData, iMeasure * 4);
            }
            return array;
        }
    }
}
