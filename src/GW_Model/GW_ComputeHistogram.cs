/*
 * Builds a fixed-width histogram of float samples into a GW_Histogram, with five overloads that
 * differ only in where the samples come from: a 2-D grid, a 1-D array with or without an invalid
 * marker, a post-stack seismic set, or prestack gathers. Each overload runs the same steps: cap
 * the bin count at the sample count, derive a bin width from the value range, and count each
 * accepted sample into a clamped bin. It then clears the target histogram and refills it with one
 * entry per bin, plus the value range and the maximum count and percent. Every false return
 * happens before the target is cleared, so a rejected call leaves the caller's histogram as it
 * was.
 */
using GW_Util;

namespace GW_Model
{
    public class GW_ComputeHistogram
    {
        /// <summary>
        /// A bin count of 200; the methods below take nSegments as a parameter and do not read this
        /// constant themselves.
        /// </summary>
        public const int DefaultSegments = 200;

        /// <summary>
        /// Histograms a grid read row by row over nRows x nCols, skipping cells equal to fInvalid;
        /// bins span fMinAttr to fMaxAttr whatever the actual data range is.
        /// </summary>
        public static bool computeHistogram(float[,] refAttrData, int nRows, int nCols,
            float fMinAttr, float fMaxAttr, float fInvalid, int nSegments, ref GW_Histogram refHistogram)
        {
            if(refAttrData == null){
                return false;
            }

            // A bin count above the number of cells is cut down to it, e.g. a 3 x 4 grid with 200
            // requested gets 12 bins.
            if(nSegments > nRows*nCols){
                nSegments = nRows*nCols;
            }

            // Bin width is the range split evenly, e.g. fMinAttr 0, fMaxAttr 10, nSegments 5 gives
            // a width of 2.
            float fValue = (fMaxAttr - fMinAttr)/nSegments;
            // When min equals max the width would be 0 and the index division below would give
            // infinity or NaN, so a width of 1 is used instead.
            if(fValue == 0){
                fValue = 1;
            }

            int[] arrData = new int[nSegments];
            float[] arrPos = new float[nSegments];

            int nData;

            for(nData = 0; nData<nSegments; nData++){
                arrData[nData] = 0;
                // arrPos holds each bin's left edge: with width 2 from 0 the edges are 0, 2, 4, 6,
                // 8.
                arrPos[nData] = fMinAttr + nData*fValue;
            }

            int nTotal = 0;

            int nRow, nCol;
            float fData;
            int nPos;

            for(nRow=0; nRow<nRows; nRow++){
                for(nCol=0; nCol<nCols; nCol++){
                    fData = refAttrData[nRow, nCol];

                    // The invalid marker is matched by exact float equality, so only values
                    // bit-equal to fInvalid are skipped.
                    if(fData != fInvalid){
                        // The cast truncates toward zero: with min 0 and width 2, a value of 7
                        // gives 3.5, so bin 3 (edge 6); a value of -0.5 gives -0.25, which
                        // truncates to 0.
                        nPos = (int)((fData-fMinAttr)/fValue);
                        // Values far enough below the minimum, e.g. -3 giving -1, are pulled into
                        // the first bin rather than dropped.
                        if(nPos<0){
                            nPos = 0;
                        }

                        // Values at or above the maximum land here: 10 gives index 5, which is
                        // clamped to bin 4, so fMaxAttr itself is counted in the last bin.
                        if(nPos>=nSegments){
                            nPos = nSegments-1;
                        }

                        arrData[nPos]++;
                        nTotal++;
                    }
                }
            }

            // Cleared only after counting, so the histogram is rebuilt from scratch on each
            // successful call.
            refHistogram.clear();

            // Only the maxima are tracked below; the minimum count and percent passed on stay 0.
            float fMinCount = 0;
            float fMaxCount = 0;
            float fMinPercent = 0;
            float fMaxPercent = 0;

            // With no accepted samples no bins are added, but the range and zero count and percent
            // bounds are still set and true is returned.
            if(nTotal != 0)
            {
                float fPercent = 0;

                for(nData=0; nData<nSegments; nData++){
                    // Share of accepted samples in this bin, e.g. 10 of 50 gives 20.
                    fPercent = arrData[nData]*100f/nTotal;
                    refHistogram.addHistogram(arrPos[nData], arrData[nData], fPercent);

                    // The first bin seeds the maxima; later bins replace them only when strictly
                    // larger.
                    if(nData == 0){
                        fMaxCount = arrData[nData];
                        fMaxPercent = fPercent;
                    }
                    else{
                        if(arrData[nData] > fMaxCount){
                            fMaxCount = arrData[nData];
                        }

                        if(fPercent > fMaxPercent){
                            fMaxPercent = fPercent;
                        }
                    }
                }
            }

            // The reported attribute range is the requested fMinAttr and fMaxAttr, not the
            // observed data range.
            refHistogram.setMinMaxAttrValue(fMinAttr, fMaxAttr);
            refHistogram.setMinMaxCountValue(fMinCount, fMaxCount);
            refHistogram.setMinMaxPercentValue(fMinPercent, fMaxPercent);
            return true;
        }

        /// <summary>
        /// Same as the grid overload but reads nCount values from a flat array, skipping entries
        /// equal to fInvalid.
        /// </summary>
        public static bool computeHistogram(float[] refAttrData, int nCount,
            float fMinAttr, float fMaxAttr, float fInvalid, int nSegments, ref GW_Histogram refHistogram)
        {
            if (refAttrData == null)
            {
                return false;
            }

            // The cap uses nCount, not the array length, so only the first nCount entries are
            // read.
            if (nSegments > nCount)
            {
                nSegments = nCount;
            }

            float fValue = (fMaxAttr - fMinAttr) / nSegments;
            if (fValue == 0)
            {
                fValue = 1;
            }

            int[] arrData = new int[nSegments];
            float[] arrPos = new float[nSegments];

            int nData;

            for (nData = 0; nData < nSegments; nData++)
            {
                arrData[nData] = 0;
                arrPos[nData] = fMinAttr + nData * fValue;
            }

            int nTotal = 0;

            int nRow;
            float fData;
            int nPos;

            for (nRow = 0; nRow < nCount; nRow++)
            {
                fData = refAttrData[nRow];

                if (fData != fInvalid)
                {
                    nPos = (int)((fData - fMinAttr) / fValue);
                    if (nPos < 0)
                    {
                        nPos = 0;
                    }

                    if (nPos >= nSegments)
                    {
                        nPos = nSegments - 1;
                    }

                    arrData[nPos]++;
                    nTotal++;
                }
            }

            refHistogram.clear();

            float fMinCount = 0;
            float fMaxCount = 0;
            float fMinPercent = 0;
            float fMaxPercent = 0;

            if (nTotal != 0)
            {
                float fPercent = 0;

                for (nData = 0; nData < nSegments; nData++)
                {
                    fPercent = arrData[nData] * 100f / nTotal;
                    refHistogram.addHistogram(arrPos[nData], arrData[nData], fPercent);

                    if (nData == 0)
                    {
                        fMaxCount = arrData[nData];
                        fMaxPercent = fPercent;
                    }
                    else
                    {
                        if (arrData[nData] > fMaxCount)
                        {
                            fMaxCount = arrData[nData];
                        }

                        if (fPercent > fMaxPercent)
                        {
                            fMaxPercent = fPercent;
                        }
                    }
                }
            }

            refHistogram.setMinMaxAttrValue(fMinAttr, fMaxAttr);
            refHistogram.setMinMaxCountValue(fMinCount, fMaxCount);
            refHistogram.setMinMaxPercentValue(fMinPercent, fMaxPercent);
            return true;
        }

        /// <summary>
        /// Like the overload above but with no invalid marker: every one of the first nCount values
        /// is counted.
        /// </summary>
        public static bool computeHistogram(float[] refAttrData, int nCount,
            float fMinAttr, float fMaxAttr, int nSegments, ref GW_Histogram refHistogram)
        {
            if (refAttrData == null)
            {
                return false;
            }

            if (nSegments > nCount)
            {
                nSegments = nCount;
            }

            float fValue = (fMaxAttr - fMinAttr) / nSegments;
            if (fValue == 0)
            {
                fValue = 1;
            }

            int[] arrData = new int[nSegments];
            float[] arrPos = new float[nSegments];

            int nData;

            for (nData = 0; nData < nSegments; nData++)
            {
                arrData[nData] = 0;
                arrPos[nData] = fMinAttr + nData * fValue;
            }

            int nTotal = 0;

            int nRow;
            float fData;
            int nPos;

            for (nRow = 0; nRow < nCount; nRow++)
            {
                fData = refAttrData[nRow];

                // No value is filtered here, so each sample lands in some bin and nTotal ends up
                // equal to nCount.
                nPos = (int)((fData - fMinAttr) / fValue);
                if (nPos < 0)
                {
                    nPos = 0;
                }

                if (nPos >= nSegments)
                {
                    nPos = nSegments - 1;
                }

                arrData[nPos]++;
                nTotal++;
            }

            refHistogram.clear();

            float fMinCount = 0;
            float fMaxCount = 0;
            float fMinPercent = 0;
            float fMaxPercent = 0;

            if (nTotal != 0)
            {
                float fPercent = 0;

                for (nData = 0; nData < nSegments; nData++)
                {
                    fPercent = arrData[nData] * 100f / nTotal;
                    refHistogram.addHistogram(arrPos[nData], arrData[nData], fPercent);

                    if (nData == 0)
                    {
                        fMaxCount = arrData[nData];
                        fMaxPercent = fPercent;
                    }
                    else
                    {
                        if (arrData[nData] > fMaxCount)
                        {
                            fMaxCount = arrData[nData];
                        }

                        if (fPercent > fMaxPercent)
                        {
                            fMaxPercent = fPercent;
                        }
                    }
                }
            }

            refHistogram.setMinMaxAttrValue(fMinAttr, fMaxAttr);
            refHistogram.setMinMaxCountValue(fMinCount, fMaxCount);
            refHistogram.setMinMaxPercentValue(fMinPercent, fMaxPercent);
            return true;
        }        

        /// <summary>
        /// Histograms the amplitudes of a post-stack seismic set, using the range stored in its
        /// SeismicInfo; it returns false when the object is null or has no traces.
        /// </summary>
        public static bool computeHistogram(GW_Seismic refSeismic, int nSegments, ref GW_Histogram refHistogram)
        {
            if(refSeismic == null){
                return false;
            }

            if(refSeismic.SeismicData.Count == 0){
                return false;
            }

            // The cap multiplies the trace count by the first trace's sample count, so it assumes
            // traces of equal length, while the loop below walks each trace's own length.
            if (nSegments > refSeismic.SeismicData.Count * refSeismic.SeismicData[0].m_arrTraceData.Length)
            {
                nSegments = refSeismic.SeismicData.Count * refSeismic.SeismicData[0].m_arrTraceData.Length;
            }

            gw_seismic_info objInfo = refSeismic.SeismicInfo;

            // Bin width comes from the stored m_fMinValue and m_fMaxValue, so amplitudes outside
            // that range are clamped into the end bins.
            float fValue = (objInfo.m_fMaxValue - objInfo.m_fMinValue) / nSegments;
            if (fValue == 0)
            {
                fValue = 1;
            }

            int[] arrData = new int[nSegments];
            float[] arrPos = new float[nSegments];

            int nData;

            for (nData = 0; nData < nSegments; nData++)
            {
                arrData[nData] = 0;
                arrPos[nData] = objInfo.m_fMinValue + nData * fValue;
            }

            int nTotal = 0;

            int nTraceIndex, nSampleIndex;
            float fAmplitude;
            int nPos;

            for (nTraceIndex = 0; nTraceIndex < refSeismic.SeismicData.Count; nTraceIndex++)
            {
                // Traces whose header is marked not valid contribute no samples at all.
                if (refSeismic.SeismicData[nTraceIndex].m_refTraceHeader.m_bValid)
                {
                    for (nSampleIndex = 0; nSampleIndex < refSeismic.SeismicData[nTraceIndex].m_arrTraceData.Length; nSampleIndex++)
                    {
                        fAmplitude = refSeismic.SeismicData[nTraceIndex].m_arrTraceData[nSampleIndex];

                        // Samples equal to the muted amplitude are left out of both the bins and
                        // the percent total.
                        if (fAmplitude != objInfo.m_fMuteAmp)
                        {
                            nPos = (int)((fAmplitude - objInfo.m_fMinValue) / fValue);
                            if (nPos < 0)
                            {
                                nPos = 0;
                            }

                            if (nPos >= nSegments)
                            {
                                nPos = nSegments - 1;
                            }

                            arrData[nPos]++;
                            nTotal++;
                        }
                    }
                }
            }

            refHistogram.clear();

            float fMinCount = 0;
            float fMaxCount = 0;
            float fMinPercent = 0;
            float fMaxPercent = 0;

            if (nTotal != 0)
            {
                float fPercent = 0;

                for (nData = 0; nData < nSegments; nData++)
                {
                    fPercent = arrData[nData] * 100f / nTotal;
                    refHistogram.addHistogram(arrPos[nData], arrData[nData], fPercent);

                    if (nData == 0)
                    {
                        fMaxCount = arrData[nData];
                        fMaxPercent = fPercent;
                    }
                    else
                    {
                        if (arrData[nData] > fMaxCount)
                        {
                            fMaxCount = arrData[nData];
                        }

                        if (fPercent > fMaxPercent)
                        {
                            fMaxPercent = fPercent;
                        }
                    }
                }
            }

            // The range reported is the stored one from SeismicInfo, matching the range used for
            // binning.
            refHistogram.setMinMaxAttrValue(objInfo.m_fMinValue, objInfo.m_fMaxValue);
            refHistogram.setMinMaxCountValue(fMinCount, fMaxCount);
            refHistogram.setMinMaxPercentValue(fMinPercent, fMaxPercent);
            return true;
        }

        /// <summary>
        /// Histograms every amplitude of every gather in a prestack set, binned over SeismicInfo's
        /// m_fMinAmp to m_fMaxAmp and skipping m_fInvalidValue.
        /// </summary>
        public static bool computeHistogram(GW_PrestackSeismic refSeismic, int nSegments, ref GW_Histogram refHistogram)
        {
            if(refSeismic == null){
                return false;
            }

            if(refSeismic.GatherData.Count == 0){
                return false;
            }

            // Only the first gather's trace and sample counts are checked; a zero in either stops
            // the call with false.
            if(refSeismic.GatherData[0].m_nTraceCount == 0){
                return false;
            }

            if(refSeismic.GatherData[0].m_nSampleCount == 0){
                return false;
            }

            // Total sample count is estimated as gathers x the first gather's traces x samples,
            // e.g. 10 gathers of 24 traces by 500 samples caps the bins at 120000.
            if (nSegments > refSeismic.GatherData.Count * 
                refSeismic.GatherData[0].m_nTraceCount * refSeismic.GatherData[0].m_nSampleCount)
            {
                nSegments = refSeismic.GatherData.Count * 
                    refSeismic.GatherData[0].m_nTraceCount * refSeismic.GatherData[0].m_nSampleCount;
            }

            gw_prestack_seismic_info objInfo = refSeismic.SeismicInfo;

            float fValue = (objInfo.m_fMaxAmp - objInfo.m_fMinAmp) / nSegments;
            if (fValue == 0)
            {
                fValue = 1;
            }

            int[] arrData = new int[nSegments];
            float[] arrPos = new float[nSegments];

            int nData;

            for (nData = 0; nData < nSegments; nData++)
            {
                arrData[nData] = 0;
                arrPos[nData] = objInfo.m_fMinAmp + nData * fValue;
            }

            int nTotal = 0;

            int nGather;
            GW_PRESTACK_GATHER_DATA objGather;
            int nTraceIndex, nSampleIndex;
            float fAmplitude;
            int nPos;

            for (nGather = 0; nGather < refSeismic.GatherData.Count; nGather++)
            {
                objGather = refSeismic.GatherData[nGather];

                // Each gather is walked with its own trace and sample counts, reading
                // m_arrGatherData as [trace, sample].
                for (nTraceIndex = 0; nTraceIndex < objGather.m_nTraceCount; nTraceIndex++)
                {
                    for (nSampleIndex = 0; nSampleIndex < objGather.m_nSampleCount; nSampleIndex++)
                    {
                        fAmplitude = objGather.m_arrGatherData[nTraceIndex, nSampleIndex];

                        // Samples equal to the stored invalid value are not counted.
                        if (fAmplitude != objInfo.m_fInvalidValue)
                        {
                            nPos = (int)((fAmplitude - objInfo.m_fMinAmp) / fValue);
                            if (nPos < 0)
                            {
                                nPos = 0;
                            }

                            if (nPos >= nSegments)
                            {
                                nPos = nSegments - 1;
                            }

                            arrData[nPos]++;
                            nTotal++;
                        }
                    }
                }
            }

            refHistogram.clear();

            float fMinCount = 0;
            float fMaxCount = 0;
            float fMinPercent = 0;
            float fMaxPercent = 0;

            if (nTotal != 0)
            {
                float fPercent = 0;

                for (nData = 0; nData < nSegments; nData++)
                {
                    fPercent = arrData[nData] * 100f / nTotal;
                    refHistogram.addHistogram(arrPos[nData], arrData[nData], fPercent);

                    if (nData == 0)
                    {
                        fMaxCount = arrData[nData];
                        fMaxPercent = fPercent;
                    }
                    else
                    {
                        if (arrData[nData] > fMaxCount)
                        {
                            fMaxCount = arrData[nData];
                        }

                        if (fPercent > fMaxPercent)
                        {
                            fMaxPercent = fPercent;
                        }
                    }
                }
            }

            // The range recorded on the histogram is the stored amplitude range used for binning.
            refHistogram.setMinMaxAttrValue(objInfo.m_fMinAmp, objInfo.m_fMaxAmp);
            refHistogram.setMinMaxCountValue(fMinCount, fMaxCount);
            refHistogram.setMinMaxPercentValue(fMinPercent, fMaxPercent);
            return true;
        }
    }
}
