/*
 * Pulls seismic traces around a well out of a stored seismic volume and then samples one synthetic
 * "near-well" trace along the well path. Each profile reader follows the same pattern. It loads
 * survey info into a coordinate map, works out which traces to read, and pulls their samples
 * through the database adapter into a trace-by-sample array. It then rebuilds refSeismic's trace
 * list with inline/xline and map XY in each header, and recomputes its histogram. The readers take
 * increments, line ranges and trace length from refSeismic.SeismicInfo, which
 * exactSeismicProfileNearWell fills before dispatching to one of them. exactTraceNearWell then
 * takes such a profile, projects the well position at each time sample onto the line through its
 * first and last traces, and interpolates between neighbouring traces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GW_Util;
using System.Drawing;

namespace GW_Model
{
  /// <summary>
  /// 抽取井附近的地震剖面数据
  /// </summary>
  public class GW_ExactTraceNearWell
  {
    #region 静态函数
    /// <summary>
    /// 通过测线位置抽取井旁地震数据
    /// </summary>
    /// <param name="nSurveyID">工区ID</param>
    /// <param name="nSeismicID">地震数据ID</param>
    /// <param name="nInLine">inline</param>
    /// <param name="nXLine">xline</param>
    /// <param name="nRadius">半径</param>
    /// <param name="refSeismic">返回地震数据</param>
    /// <returns></returns>
    public static bool exactSeismicProfileNearWellByInLine(int nSurveyID, int nSeismicID,
      int nInLine, int nXLine, int nRadius, ref GW_Seismic refSeismic)
    {
      // Survey info is needed only to set up the coordinate map, which converts each (inline,
      // xline) pair into map XY for the trace headers.
      gw_survey_info refSurveyInfo = new gw_survey_info();
      if (!GW_DatabaseAdapter.instance().getSurveyInfo(nSurveyID, ref refSurveyInfo))
      {
        return false;
      }

      GW_CoordBinMap refCoordMap = new GW_CoordBinMap();
      refCoordMap.setSurveyInfo(refSurveyInfo);

      // The window spans nRadius line steps on each side of the well's xline and is clamped to the
      // volume, e.g. nXLine 200, nRadius 5, increment 2 gives 190..210, and with a minimum xline
      // of 195 the start becomes 195.
      int nStartXLine = nXLine - nRadius * refSeismic.SeismicInfo.m_nXLineInc;
      if (nStartXLine < refSeismic.SeismicInfo.m_nMinXLine)
      {
        nStartXLine = refSeismic.SeismicInfo.m_nMinXLine;
      }
      int nEndXLine = nXLine + nRadius * refSeismic.SeismicInfo.m_nXLineInc;
      if (nEndXLine > refSeismic.SeismicInfo.m_nMaxXLine)
      {
        nEndXLine = refSeismic.SeismicInfo.m_nMaxXLine;
      }

      // Integer division counts the traces at each increment, e.g. (210 - 190) / 2 + 1 = 11; the
      // array is sized from this count, so the read must fill exactly this many rows.
      int nTraceCount = (nEndXLine - nStartXLine) / refSeismic.SeismicInfo.m_nXLineInc + 1;
      int nSampleNumber = refSeismic.SeismicInfo.m_nTraceLength;
      // Rows are traces in ascending xline order and columns are time samples; the adapter fills
      // it through the ref parameter.
      float[,] arrExactData = new float[nTraceCount, nSampleNumber];

      bool bSucceed = GW_DatabaseAdapter.instance().readInLineSeismicData(nSurveyID, nSeismicID,
        nInLine, ref arrExactData, nStartXLine, nEndXLine);

      if (!bSucceed)
      {
        return false;
      }

      // The old traces are cleared only after a successful read, so a failed read returns false
      // before the clear and leaves refSeismic's traces as they were.
      refSeismic.clearSeismicTrace();

      int nTraceIndex = 0;
      int nCurrXLine = 0;
      // The loop steps by the same increment used for nTraceCount, so nTraceIndex walks the rows
      // of arrExactData in order.
      for (nCurrXLine = nStartXLine; nCurrXLine <= nEndXLine;
              nCurrXLine = nCurrXLine + refSeismic.SeismicInfo.m_nXLineInc)
      {
        GW_SEISMIC_TRACE_DATA seismicTrace = new GW_SEISMIC_TRACE_DATA();
        seismicTrace.m_refTraceHeader.m_bValid = true;
        seismicTrace.m_refTraceHeader.m_nInLine = nInLine;
        seismicTrace.m_refTraceHeader.m_nXLine = nCurrXLine;
        float fX = 0f, fY = 0f;
        // The map XY stored here is what exactTraceNearWell later uses to build its projection
        // line.
        refCoordMap.ic2xy(nInLine, nCurrXLine,
            ref fX, ref fY);
        seismicTrace.m_refTraceHeader.m_fX = fX;
        seismicTrace.m_refTraceHeader.m_fY = fY;

        // Each trace gets its own sample array copied from its row, rather than sharing the block
        // array.
        seismicTrace.m_arrTraceData = new float[nSampleNumber];

        for (int j = 0; j < nSampleNumber; j++)
        {
          seismicTrace.m_arrTraceData[j] = arrExactData[nTraceIndex, j];
        }

        refSeismic.addSeismicTrace(seismicTrace);

        nTraceIndex++;
      }

      // The histogram object owned by refSeismic is filled from the whole block, using the
      // volume's min, max and mute amplitude and the default number of segments.
      GW_Histogram refHistogram = refSeismic.getHistogramData();
      GW_ComputeHistogram.computeHistogram(arrExactData, nTraceCount,
          nSampleNumber, refSeismic.SeismicInfo.m_fMinValue,
          refSeismic.SeismicInfo.m_fMaxValue, refSeismic.SeismicInfo.m_fMuteAmp, GW_ComputeHistogram.DefaultSegments, ref refHistogram);

      return true;
    }

    /// <summary>
    /// 通过测线位置抽取井旁地震数据
    /// </summary>
    /// <param name="nSurveyID">工区ID</param>
    /// <param name="nSeismicID">地震数据ID</param>
    /// <param name="nInLine">inline</param>
    /// <param name="nXLine">xline</param>
    /// <param name="nRadius">半径</param>
    /// <param name="refSeismic">返回地震数据</param>
    /// <returns></returns>
    public static bool exactSeismicProfileNearWellByXLine(int nSurveyID, int nSeismicID,
      int nInLine, int nXLine, int nRadius, ref GW_Seismic refSeismic)
    {
      // Same flow as the inline reader with the axes swapped: the xline stays fixed and the window
      // runs over inlines.
      gw_survey_info refSurveyInfo = new gw_survey_info();
      if (!GW_DatabaseAdapter.instance().getSurveyInfo(nSurveyID, ref refSurveyInfo))
      {
        return false;
      }

      GW_CoordBinMap refCoordMap = new GW_CoordBinMap();
      refCoordMap.setSurveyInfo(refSurveyInfo);

      // Example: nInLine 500, nRadius 3, inline increment 1 gives 497..503, clamped to the
      // volume's inline range.
      int nStartInLine = nInLine - nRadius * refSeismic.SeismicInfo.m_nInLineInc;
      if (nStartInLine < refSeismic.SeismicInfo.m_nMinInLine)
      {
        nStartInLine = refSeismic.SeismicInfo.m_nMinInLine;
      }
      int nEndInLine = nInLine + nRadius * refSeismic.SeismicInfo.m_nInLineInc;
      if (nEndInLine > refSeismic.SeismicInfo.m_nMaxInLine)
      {
        nEndInLine = refSeismic.SeismicInfo.m_nMaxInLine;
      }

      // E.g. (503 - 497) / 1 + 1 = 7 traces.
      int nTraceCount = (nEndInLine - nStartInLine) / refSeismic.SeismicInfo.m_nInLineInc + 1;
      int nSampleNumber = refSeismic.SeismicInfo.m_nTraceLength;
      float[,] arrExactData = new float[nTraceCount, nSampleNumber];

      // The adapter reads along the fixed xline for inlines nStartInLine..nEndInLine, one row per
      // inline.
      bool bSucceed = GW_DatabaseAdapter.instance().readXLineSeismicData(nSurveyID, nSeismicID,
        nXLine, ref arrExactData, nStartInLine, nEndInLine);

      if (!bSucceed)
      {
        return false;
      }

      // Clearing comes after the read succeeds, as in the inline variant.
      refSeismic.clearSeismicTrace();

      int nTraceIndex = 0;
      int nCurrInLine = 0;
      for (nCurrInLine = nStartInLine; nCurrInLine <= nEndInLine;
              nCurrInLine = nCurrInLine + refSeismic.SeismicInfo.m_nInLineInc)
      {
        GW_SEISMIC_TRACE_DATA seismicTrace = new GW_SEISMIC_TRACE_DATA();
        seismicTrace.m_refTraceHeader.m_bValid = true;
        // Here the inline changes per trace and the xline is fixed, the reverse of the inline
        // reader.
        seismicTrace.m_refTraceHeader.m_nInLine = nCurrInLine;
        seismicTrace.m_refTraceHeader.m_nXLine = nXLine;
        float fX = 0f, fY = 0f;
        refCoordMap.ic2xy(nCurrInLine, nXLine,
            ref fX, ref fY);
        seismicTrace.m_refTraceHeader.m_fX = fX;
        seismicTrace.m_refTraceHeader.m_fY = fY;

        seismicTrace.m_arrTraceData = new float[nSampleNumber];

        for (int j = 0; j < nSampleNumber; j++)
        {
          seismicTrace.m_arrTraceData[j] = arrExactData[nTraceIndex, j];
        }

        refSeismic.addSeismicTrace(seismicTrace);

        nTraceIndex++;
      }

      // The histogram is rebuilt from the freshly read block so it matches the new traces.
      GW_Histogram refHistogram = refSeismic.getHistogramData();
      GW_ComputeHistogram.computeHistogram(arrExactData, nTraceCount,
          nSampleNumber, refSeismic.SeismicInfo.m_fMinValue,
          refSeismic.SeismicInfo.m_fMaxValue, refSeismic.SeismicInfo.m_fMuteAmp, GW_ComputeHistogram.DefaultSegments, ref refHistogram);

      return true;
    }

    /// <summary>
    /// Reads one trace per listed CDP, in list order, where Point.X is the inline and Point.Y is
    /// the xline; the path may bend and need not follow one line.
    /// </summary>
    public static bool exactSeismicProfileNearWellByPath(int nSurveyID, int nSeismicID,
      List<Point> lstCdpPt, int nRadius, ref GW_Seismic refSeismic)
    {
      // An empty path returns false before any database access.
      if (lstCdpPt.Count <= 0)
      {
        return false;
      }

      gw_survey_info refSurveyInfo = new gw_survey_info();
      if (!GW_DatabaseAdapter.instance().getSurveyInfo(nSurveyID, ref refSurveyInfo))
      {
        return false;
      }

      GW_CoordBinMap refCoordMap = new GW_CoordBinMap();
      refCoordMap.setSurveyInfo(refSurveyInfo);

      bool bSucceed = false;
      int nLineCount = lstCdpPt.Count;
      int nSampleNumber = refSeismic.SeismicInfo.m_nTraceLength;
      // One row per path point; the adapter is expected to fill row j with the trace at
      // lstCdpPt[j].
      float[,] arrExactData = new float[nLineCount, nSampleNumber];
      bSucceed = GW_DatabaseAdapter.instance().readPathLineSeismicData(nSurveyID, nSeismicID,
        lstCdpPt, ref arrExactData);

      if (!bSucceed)
      {
        return false;
      }

      refSeismic.clearSeismicTrace();

      // Headers are built from the same list used for the read, so trace j pairs with row j.
      for (int j = 0; j < lstCdpPt.Count; j++)
      {
        GW_SEISMIC_TRACE_DATA seismicTrace = new GW_SEISMIC_TRACE_DATA();
        seismicTrace.m_refTraceHeader.m_bValid = true;
        seismicTrace.m_refTraceHeader.m_nInLine = lstCdpPt[j].X;
        seismicTrace.m_refTraceHeader.m_nXLine = lstCdpPt[j].Y;
        float fX = 0f, fY = 0f;
        refCoordMap.ic2xy(seismicTrace.m_refTraceHeader.m_nInLine, seismicTrace.m_refTraceHeader.m_nXLine,
            ref fX, ref fY);
        seismicTrace.m_refTraceHeader.m_fX = fX;
        seismicTrace.m_refTraceHeader.m_fY = fY;

        // The length comes from SeismicInfo, the same value as nSampleNumber, so the copy loop
        // below stays within bounds.
        seismicTrace.m_arrTraceData = new float[refSeismic.SeismicInfo.m_nTraceLength];

        for (int ii = 0; ii < nSampleNumber; ii++)
        {
          seismicTrace.m_arrTraceData[ii] = arrExactData[j, ii];
        }

        refSeismic.addSeismicTrace(seismicTrace);
      }

      // The histogram uses nLineCount rows, one per path point.
      GW_Histogram refHistogram = refSeismic.getHistogramData();
      GW_ComputeHistogram.computeHistogram(arrExactData, nLineCount,
          nSampleNumber, refSeismic.SeismicInfo.m_fMinValue,
          refSeismic.SeismicInfo.m_fMaxValue, refSeismic.SeismicInfo.m_fMuteAmp, GW_ComputeHistogram.DefaultSegments, ref refHistogram);

      return true;
    }

    /// <summary>
    /// 通过井位置抽取井旁地震数据
    /// </summary>
    /// <param name="nWellId">井ID</param>
    /// <param name="refPara">地震命令行参数</param>
    /// <param name="refSeismic">返回地震数据</param>
    /// <returns></returns>
    public static bool exactSeismicProfileNearWell(int nWellId, GW_ExactSeismicProfileNearWell_EventArgs refPara,
        ref GW_Seismic refSeismic)
    {
      // Only refSeismic is checked here; refPara is used without a null check.
      if (refSeismic == null)
      {
        return false;
      }

      gw_survey_info refSurveyInfo = new gw_survey_info();
      if (!GW_DatabaseAdapter.instance().getSurveyInfo(refPara.m_nSurveyID, ref refSurveyInfo))
      {
        return false;
      }

      GW_CoordBinMap refCoordMap = new GW_CoordBinMap();
      refCoordMap.setSurveyInfo(refSurveyInfo);

      // Seismic info must be set on refSeismic before any reader runs, because the readers take
      // increments, line ranges and trace length from refSeismic.SeismicInfo.
      gw_seismic_info refSeismicInfo = new gw_seismic_info();
      if (!GW_DatabaseAdapter.instance().getSeismicInfo(refPara.m_nSurveyID, refPara.m_nSeismicID, ref refSeismicInfo))
      {
        return false;
      }

      refSeismic.setSeismicInfo(refSeismicInfo);

      // Traces are cleared up front, so a failed extraction leaves refSeismic with the new info
      // but no traces.
      refSeismic.clearSeismicTrace();
      bool bSucceed = false;

      // InLine keeps the well's inline and reads neighbouring xlines; XLine keeps the well's xline
      // and reads neighbouring inlines.
      if (refPara.m_enumExactOri == GW_ExactSeismicProfileNearWell_EventArgs.ExactOri.InLine)
      {
        bSucceed = GW_ExactTraceNearWell.exactSeismicProfileNearWellByInLine(refPara.m_nSurveyID,
          refPara.m_nSeismicID, refPara.m_nInLine, refPara.m_nXLine, refPara.m_nRadius, ref refSeismic);

        return bSucceed;
      }
      else if (refPara.m_enumExactOri == GW_ExactSeismicProfileNearWell_EventArgs.ExactOri.XLine)
      {
        bSucceed = GW_ExactTraceNearWell.exactSeismicProfileNearWellByXLine(refPara.m_nSurveyID,
          refPara.m_nSeismicID, refPara.m_nInLine, refPara.m_nXLine, refPara.m_nRadius, ref refSeismic);

        return bSucceed;
      }
      else if (refPara.m_enumExactOri == GW_ExactSeismicProfileNearWell_EventArgs.ExactOri.WellDev)
      {
        GW_WellDeviation refWellDeviation = new GW_WellDeviation();
        // When no deviation record can be loaded, this falls back to an inline profile and then to
        // an xline profile if the inline read fails.
        if (!GW_DatabaseAdapter.instance().getWellDeviation(nWellId, ref refWellDeviation))
        {
          //井斜数据不存在，则默认使用inline方向抽取井旁地震数据
          bSucceed = GW_ExactTraceNearWell.exactSeismicProfileNearWellByInLine(refPara.m_nSurveyID,
          refPara.m_nSeismicID, refPara.m_nInLine, refPara.m_nXLine, refPara.m_nRadius, ref refSeismic);
          if (bSucceed == false)
          {
            //如果inline抽取地震数据失败，再试一次xline抽取地震数据
            bSucceed = GW_ExactTraceNearWell.exactSeismicProfileNearWellByXLine(refPara.m_nSurveyID,
              refPara.m_nSeismicID, refPara.m_nInLine, refPara.m_nXLine, refPara.m_nRadius, ref refSeismic);
          }

          return bSucceed;
        }

        // With zero stations there is no trajectory, so the same inline-then-xline fallback
        // applies.
        if (refWellDeviation.getWellDeviationCount() == 0)
        {
          //无井斜记录，则默认使用inline方向抽取井旁地震数据
          bSucceed = GW_ExactTraceNearWell.exactSeismicProfileNearWellByInLine(refPara.m_nSurveyID,
          refPara.m_nSeismicID, refPara.m_nInLine, refPara.m_nXLine, refPara.m_nRadius, ref refSeismic);
          if (bSucceed == false)
          {
            //如果inline抽取地震数据失败，再试一次xline抽取地震数据
            bSucceed = GW_ExactTraceNearWell.exactSeismicProfileNearWellByXLine(refPara.m_nSurveyID,
              refPara.m_nSeismicID, refPara.m_nInLine, refPara.m_nXLine, refPara.m_nRadius, ref refSeismic);
          }

          return bSucceed;
        }

        // A single station gives no direction, so the fallback is the same.
        if (refWellDeviation.getWellDeviationCount() == 1)
        {
          //只有一个井斜数据，使用inline方向抽取井旁地震数据
          bSucceed = GW_ExactTraceNearWell.exactSeismicProfileNearWellByInLine(refPara.m_nSurveyID,
          refPara.m_nSeismicID, refPara.m_nInLine, refPara.m_nXLine, refPara.m_nRadius, ref refSeismic);
          if (bSucceed == false)
          {
            //如果inline抽取地震数据失败，再试一次xline抽取地震数据
            bSucceed = GW_ExactTraceNearWell.exactSeismicProfileNearWellByXLine(refPara.m_nSurveyID,
              refPara.m_nSeismicID, refPara.m_nInLine, refPara.m_nXLine, refPara.m_nRadius, ref refSeismic);
          }

          return bSucceed;
        }

        // The first and last stations are compared; matching map XY means the well has no
        // horizontal offset, so there is no direction to follow.
        bool bGetValue1 = false, bGetValue2 = false;
        gw_well_deviation_data refWellDev1 = new gw_well_deviation_data();
        bGetValue1 = refWellDeviation.getWellDeviation(0, out refWellDev1);
        gw_well_deviation_data refWellDev2 = new gw_well_deviation_data();
        bGetValue2 = refWellDeviation.getWellDeviation(refWellDeviation.getWellDeviationCount() - 1, out refWellDev2);
        if (bGetValue1 == true)
        {
          if (bGetValue2 == true && refWellDev1.m_fX == refWellDev2.m_fX
              && refWellDev1.m_fY == refWellDev2.m_fY)
          {
            //头尾坐标相同，说明无井斜记录，则默认使用inline方向抽取井旁地震数据
            bSucceed = GW_ExactTraceNearWell.exactSeismicProfileNearWellByInLine(refPara.m_nSurveyID,
            refPara.m_nSeismicID, refPara.m_nInLine, refPara.m_nXLine, refPara.m_nRadius, ref refSeismic);
            if (bSucceed == false)
            {
              //如果inline抽取地震数据失败，再试一次xline抽取地震数据
              bSucceed = GW_ExactTraceNearWell.exactSeismicProfileNearWellByXLine(refPara.m_nSurveyID,
                refPara.m_nSeismicID, refPara.m_nInLine, refPara.m_nXLine, refPara.m_nRadius, ref refSeismic);
            }

            return bSucceed;
          }
        }

        // The final path lstCdpPt1 is built in three passes: an extension beyond the first station
        // (built outward, then reversed), the segment from first to last station, and lstCdpPt2
        // beyond the last station, appended at the end.
        float x1 = 0f, y1 = 0f, x = 0f, y = 0f;
        List<Point> lstCdpPt1 = new List<Point>();
        List<Point> lstCdpPt2 = new List<Point>();
        // The order is swapped on purpose: (x1, y1) becomes the last station and (x, y) the first,
        // so the direction computed below points away from the last station and past the first.
        bGetValue1 = refWellDeviation.getWellDeviation(refWellDeviation.getWellDeviationCount() - 1, out refWellDev1);
        bGetValue2 = refWellDeviation.getWellDeviation(0, out refWellDev2);
        if (bGetValue1 == true)
        {
          if (bGetValue2 == true)
          {
            // xy2ic converts map XY into fractional line coordinates; if either conversion fails,
            // this extension is skipped.
            bGetValue1 = refCoordMap.xy2ic(refWellDev1.m_fX, refWellDev1.m_fY, ref x1, ref y1);
            bGetValue2 = refCoordMap.xy2ic(refWellDev2.m_fX, refWellDev2.m_fY, ref x, ref y);
            if (bGetValue1 == true)
            {
              if (bGetValue2 == true)
              {
                // The differences are scaled into line steps, and fDN is the larger one, so one
                // step of (fDeltaX, fDeltaY) moves at most one line increment on either axis.
                // Example: first (100, 200), last (110, 204), increments 1: fDX -10, fDY -4, fDN
                // 10, step (-1, -0.4).
                float fDX = (x - x1) / refSeismic.SeismicInfo.m_nInLineInc;
                float fDY = (y - y1) / refSeismic.SeismicInfo.m_nXLineInc;
                float fDN = Math.Max(Math.Abs(fDX), Math.Abs(fDY));
                if (fDN != 0)
                {
                  float fDeltaX = refSeismic.SeismicInfo.m_nInLineInc * fDX / fDN;
                  float fDeltaY = refSeismic.SeismicInfo.m_nXLineInc * fDY / fDN;
                  float x0 = 0f, y0 = 0f;
                  int nn = 0, mm = 0;
                  // mm counts raw steps and nn counts distinct CDPs added after the starting one.
                  // The starting CDP at mm 0 is the first station's own bin, so the extension
                  // holds up to nRadius + 1 points.
                  for (nn = 0, mm = 0; nn < refPara.m_nRadius; mm++)
                  {
                    x0 = x + mm * fDeltaX;
                    y0 = y + mm * fDeltaY;

                    // Each fractional position is snapped to a line number using the volume's
                    // minimum line and increment.
                    int nCdpInLine = GW_CoordBinMap.nearestLine(x0, refSeismic.SeismicInfo.m_nMinInLine, refSeismic.SeismicInfo.m_nInLineInc);
                    int nCdpXLine = GW_CoordBinMap.nearestLine(y0, refSeismic.SeismicInfo.m_nMinXLine, refSeismic.SeismicInfo.m_nXLineInc);

                    // Walking out of the volume ends the extension early, so near an edge fewer
                    // than nRadius traces are added on this side.
                    if (nCdpInLine < refSeismic.SeismicInfo.m_nMinInLine || nCdpInLine > refSeismic.SeismicInfo.m_nMaxInLine ||
                      nCdpXLine < refSeismic.SeismicInfo.m_nMinXLine || nCdpXLine > refSeismic.SeismicInfo.m_nMaxXLine)
                    {
                      break;
                    }

                    if (lstCdpPt1.Count == 0)
                    {
                      lstCdpPt1.Add(new Point(nCdpInLine, nCdpXLine));
                    }
                    else
                    {
                      // Fractional steps can round to the same bin as the previous step;
                      // consecutive duplicates are skipped and do not count toward nRadius.
                      if (lstCdpPt1.Last() != new Point(nCdpInLine, nCdpXLine))
                      {
                        lstCdpPt1.Add(new Point(nCdpInLine, nCdpXLine));

                        nn++;
                        if (nn >= refPara.m_nRadius)
                        {
                          break;
                        }
                      }
                    }
                  }
                }
              }
            }
          }
        }

        // Reversing puts the far end first, so the path runs from the outermost point in toward
        // the first station.
        lstCdpPt1.Reverse();

        // Second pass: (x1, y1) is the first station and (x, y) the last, so stepping runs from
        // first to last.
        bGetValue1 = refWellDeviation.getWellDeviation(0, out refWellDev1);
        bGetValue2 = refWellDeviation.getWellDeviation(refWellDeviation.getWellDeviationCount() - 1, out refWellDev2);
        if (bGetValue1 == true)
        {
          if (bGetValue2 == true)
          {
            bGetValue1 = refCoordMap.xy2ic(refWellDev1.m_fX, refWellDev1.m_fY, ref x1, ref y1);
            bGetValue2 = refCoordMap.xy2ic(refWellDev2.m_fX, refWellDev2.m_fY, ref x, ref y);
            if (bGetValue1 == true)
            {
              if (bGetValue2 == true)
              {
                float fDX = (x - x1) / refSeismic.SeismicInfo.m_nInLineInc;
                float fDY = (y - y1) / refSeismic.SeismicInfo.m_nXLineInc;
                float fDN = Math.Max(Math.Abs(fDX), Math.Abs(fDY));
                // Rounding fDN up to a whole number makes integer mm land exactly on the last
                // station, e.g. fDN 10.4 becomes 11 steps of 1/11 of the offset, giving 12
                // positions including both ends.
                fDN = (float)Math.Ceiling(fDN);
                if (fDN != 0)
                {
                  float fDeltaX = refSeismic.SeismicInfo.m_nInLineInc * fDX / fDN;
                  float fDeltaY = refSeismic.SeismicInfo.m_nXLineInc * fDY / fDN;
                  float x0 = 0f, y0 = 0f;
                  int mm = 0;
                  // The inclusive bound also samples the last station itself.
                  for (mm = 0; mm <= fDN; mm++)
                  {
                    x0 = x1 + mm * fDeltaX;
                    y0 = y1 + mm * fDeltaY;

                    int nCdpInLine = GW_CoordBinMap.nearestLine(x0, refSeismic.SeismicInfo.m_nMinInLine, refSeismic.SeismicInfo.m_nInLineInc);
                    int nCdpXLine = GW_CoordBinMap.nearestLine(y0, refSeismic.SeismicInfo.m_nMinXLine, refSeismic.SeismicInfo.m_nXLineInc);

                    if (nCdpInLine < refSeismic.SeismicInfo.m_nMinInLine || nCdpInLine > refSeismic.SeismicInfo.m_nMaxInLine ||
                      nCdpXLine < refSeismic.SeismicInfo.m_nMinXLine || nCdpXLine > refSeismic.SeismicInfo.m_nMaxXLine)
                    {
                      break;
                    }

                    // The first station's bin is already the last element from pass one, so the
                    // duplicate check drops it here instead of repeating it.
                    if (lstCdpPt1.Count == 0)
                    {
                      lstCdpPt1.Add(new Point(nCdpInLine, nCdpXLine));
                    }
                    else
                    {
                      if (lstCdpPt1.Last() != new Point(nCdpInLine, nCdpXLine))
                      {
                        lstCdpPt1.Add(new Point(nCdpInLine, nCdpXLine));
                      }
                    }
                  }
                }
              }
            }
          }
        }

        // Third pass: same start and end as pass two, but the walk begins at the last station (x,
        // y) and continues past it by up to nRadius distinct CDPs.
        bGetValue1 = refWellDeviation.getWellDeviation(0, out refWellDev1);
        bGetValue2 = refWellDeviation.getWellDeviation(refWellDeviation.getWellDeviationCount() - 1, out refWellDev2);
        if (bGetValue1 == true)
        {
          if (bGetValue2 == true)
          {
            bGetValue1 = refCoordMap.xy2ic(refWellDev1.m_fX, refWellDev1.m_fY, ref x1, ref y1);
            bGetValue2 = refCoordMap.xy2ic(refWellDev2.m_fX, refWellDev2.m_fY, ref x, ref y);
            if (bGetValue1 == true)
            {
              if (bGetValue2 == true)
              {
                float fDX = (x - x1) / refSeismic.SeismicInfo.m_nInLineInc;
                float fDY = (y - y1) / refSeismic.SeismicInfo.m_nXLineInc;
                float fDN = Math.Max(Math.Abs(fDX), Math.Abs(fDY));
                if (fDN != 0)
                {
                  float fDeltaX = refSeismic.SeismicInfo.m_nInLineInc * fDX / fDN;
                  float fDeltaY = refSeismic.SeismicInfo.m_nXLineInc * fDY / fDN;
                  float x0 = 0f, y0 = 0f;
                  int nn = 0, mm = 0;
                  for (nn = 0, mm = 0; nn < refPara.m_nRadius; mm++)
                  {
                    x0 = x + mm * fDeltaX;
                    y0 = y + mm * fDeltaY;

                    int nCdpInLine = GW_CoordBinMap.nearestLine(x0, refSeismic.SeismicInfo.m_nMinInLine, refSeismic.SeismicInfo.m_nInLineInc);
                    int nCdpXLine = GW_CoordBinMap.nearestLine(y0, refSeismic.SeismicInfo.m_nMinXLine, refSeismic.SeismicInfo.m_nXLineInc);

                    if (nCdpInLine < refSeismic.SeismicInfo.m_nMinInLine || nCdpInLine > refSeismic.SeismicInfo.m_nMaxInLine ||
                      nCdpXLine < refSeismic.SeismicInfo.m_nMinXLine || nCdpXLine > refSeismic.SeismicInfo.m_nMaxXLine)
                    {
                      break;
                    }

                    if (lstCdpPt2.Count == 0)
                    {
                      lstCdpPt2.Add(new Point(nCdpInLine, nCdpXLine));
                    }
                    else
                    {
                      if (lstCdpPt2.Last() != new Point(nCdpInLine, nCdpXLine))
                      {
                        lstCdpPt2.Add(new Point(nCdpInLine, nCdpXLine));

                        nn++;
                        if (nn >= refPara.m_nRadius)
                        {
                          break;
                        }
                      }
                    }
                  }
                }
              }
            }
          }
        }

        //根据地震炮点(CDP)位置和抽取半径计算地震道数
        for (int nj = 0; nj < lstCdpPt2.Count; nj++)
        {
          // lstCdpPt2 starts with the last station's bin, which usually ends the segment already,
          // so the consecutive-duplicate check keeps that trace from appearing twice.
          if (lstCdpPt1.Count == 0)
          {
            lstCdpPt1.Add(lstCdpPt2[nj]);
          }
          else
          {
            if (lstCdpPt1.Last() != lstCdpPt2[nj])
            {
              lstCdpPt1.Add(lstCdpPt2[nj]);
            }
          }
        }

        // The combined path, for example up to 6 + segment + 5 points for nRadius 5, is read trace
        // by trace in that order.
        bSucceed = GW_ExactTraceNearWell.exactSeismicProfileNearWellByPath(refPara.m_nSurveyID,
          refPara.m_nSeismicID, lstCdpPt1, refPara.m_nRadius, ref refSeismic);

        return bSucceed;
      }

      // An orientation value outside the three handled cases still returns true, with refSeismic
      // holding the new seismic info and no traces.
      return true;
    }

    /// <summary>
    /// 根据时深数据与地震数据求井旁地震数据
    /// </summary>
    /// <param name="refSeismic">地震数据</param>
    /// <param name="refWellDeviation">井斜数据</param>
    /// <param name="refTimeDepth">时深数据</param>
    /// <param name="refTraceNearWell">井旁地震道</param>
    /// <returns></returns>
    public static bool exactTraceNearWell(GW_Seismic refSeismic, GW_WellDeviation refWellDeviation,
        GW_TimeDepth refTimeDepth, ref GW_Seismic refTraceNearWell)
    {
      // Every input, including the output holder, must be non-null.
      if (refSeismic == null || refWellDeviation == null || refTimeDepth == null || refTraceNearWell == null)
      {
        return false;
      }

      // At least two traces are needed so that the first and last trace positions define a line to
      // project onto.
      int nSeismicTraceCount = refSeismic.getSeismicTraceCount();
      if (nSeismicTraceCount < 2)
      {
        return false;
      }

      //根据地震数据道头的CDP位置定义一条线，用于求井的坐标对应的法线投影值
      GW_Projection refProj = new GW_Projection();
      PointF xyStart = new PointF(-1, -1);
      xyStart.X = refSeismic.SeismicData[0].m_refTraceHeader.m_fX;
      xyStart.Y = refSeismic.SeismicData[0].m_refTraceHeader.m_fY;
      PointF xyEnd = new PointF(-1, -1);
      xyEnd.X = refSeismic.SeismicData[nSeismicTraceCount - 1].m_refTraceHeader.m_fX;
      xyEnd.Y = refSeismic.SeismicData[nSeismicTraceCount - 1].m_refTraceHeader.m_fY;
      // The line endpoints are paired with trace indices 0 and nSeismicTraceCount - 1, and the
      // projection value found later is used directly as a fractional trace index.
      refProj.setReflinePoint(xyStart, xyEnd, 0, nSeismicTraceCount - 1);

      //取井斜范围内的地震数据，计算井斜数据的范围，进一步转换为时间范围
      float fMinTVD = refWellDeviation.getMinTVD();
      float fMaxTVD = refWellDeviation.getMaxTVD();
      // Seismic times are in milliseconds, while the time-depth conversions use seconds, hence the
      // divisions by 1000 here and the multiplications by 1000 below.
      float fMinTime = refSeismic.getSeismicStartTime() / 1000.0f;
      refTimeDepth.transDepthToTime(fMinTVD, out fMinTime);
      float fMaxTime = refSeismic.getSeismicStartTime() / 1000.0f +
        (refSeismic.getSeismicSampleNumber() - 1) * refSeismic.getSeismicSampleRate() / 1000.0f;
      refTimeDepth.transDepthToTime(fMaxTVD, out fMaxTime);

      //井斜数据确定地震数据的范围为一个时间范围，同时由于深度对时间的曲线可能在时间上不连续，
      //因此对时间范围进一步确定为地震数据时间采样率整数倍，且取井斜数据之间的地震数据
      double dSeisStartTime = Math.Max(fMinTime * 1000.0f, refSeismic.getSeismicStartTime());
      double dSeisEndTime = Math.Min(fMaxTime * 1000.0f, refSeismic.getSeismicStartTime() +
        (refSeismic.getSeismicSampleNumber() - 1) * refSeismic.getSeismicSampleRate());
      // The cast applies to the difference before the integer division, so the start rounds down
      // to a sample, e.g. 501.3 ms with rate 2 gives index 250 and nSeismicBegin 500 ms.
      int nBegIndex = (int)(dSeisStartTime - refSeismic.getSeismicStartTime()) / refSeismic.getSeismicSampleRate();
      int nSeismicBegin = refSeismic.getSeismicStartTime() + nBegIndex * refSeismic.getSeismicSampleRate();
      // nSeismicEnd is a sample index rather than a time; with 1200 ms it is 600, so
      // nSeismicNumber = 600 - 250 + 1 = 351.
      int nSeismicEnd = (int)(dSeisEndTime - refSeismic.getSeismicStartTime()) / refSeismic.getSeismicSampleRate();
      int nSeismicNumber = nSeismicEnd - nBegIndex + 1;

      // An empty or inverted window, for example a well lying entirely outside the recorded times,
      // returns false before the output is touched.
      if (nSeismicNumber <= 0)
      {
        return false;
      }

      // Sample times on the seismic grid, in milliseconds, from nSeismicBegin at the seismic
      // sample rate.
      List<int> lstTimeBuff = new List<int>();
      int nX = 0;
      for (nX = 0; nX < nSeismicNumber; nX++)
      {
        lstTimeBuff.Add(nSeismicBegin + nX * refSeismic.getSeismicSampleRate());
      }

      // nTimeDepthIndex is passed by ref across the ascending-time loop, so each lookup can
      // continue from the previous position in the time-depth table.
      int nTimeDepthIndex = 0;
      List<float> lstDepthBuff = new List<float>();
      int i = 0;

      for (i = 0; i < nSeismicNumber; i++)
      {
        float fTime = lstTimeBuff[i] / 1000.0f;
        float fDepth = 0;

        // Each sample time is converted to a depth; the samples then go TVD to MD to map XY, so
        // every time sample gets a well position.
        refTimeDepth.transTimeToDepth(fTime, out fDepth, ref nTimeDepthIndex);

        lstDepthBuff.Add(fDepth);
      }

      List<float> lstMD = new List<float>();
      refWellDeviation.TVDConvertToMD(lstDepthBuff, ref lstMD);

      List<float> lstXs = new List<float>();
      List<float> lstYs = new List<float>();
      refWellDeviation.getXYPos(lstMD, ref lstXs, ref lstYs);

      // The output holds a single trace of nSeismicNumber samples, filled in the loop below.
      GW_SEISMIC_TRACE_DATA trace = new GW_SEISMIC_TRACE_DATA();
      trace.m_arrTraceData = new float[nSeismicNumber];

      refTraceNearWell.clearSeismicTrace();
      // The output's start time, rate and sample count describe the clipped window, not the input
      // volume.
      refTraceNearWell.setSeismicStartTime(nSeismicBegin);
      refTraceNearWell.setSeismicSampleRate(refSeismic.getSeismicSampleRate());
      refTraceNearWell.setSeismicSampleNumber(nSeismicNumber);
      refTraceNearWell.addSeismicTrace(trace);
      // The mute amplitude is carried over from the input volume's info.
      refTraceNearWell.setMuteAmp(refSeismic.SeismicInfo.m_fMuteAmp);

      float fDistance = 0;
      float fSampleValue = 0;
      float fProjValue = 0;

      for (i = 0; i < nSeismicNumber; i++)
      {
        // nIndex is the position of this time in the input traces' sample arrays.
        int nIndex = (lstTimeBuff[i] - refSeismic.getSeismicStartTime())
          / refSeismic.getSeismicSampleRate();
        if (nIndex < 0 && nIndex >= refSeismic.getSeismicSampleNumber())
        {
          fSampleValue = 0;
        }
        else
        {
          // The well position at this sample is projected onto the trace line; a failed projection
          // writes 0 for this sample.
          if (refProj.findProjectionValue(new PointF(lstXs[i], lstYs[i]),
              ref fProjValue, ref fDistance))
          {
            // Truncating the projection gives the left trace and the next trace is the right one;
            // both are clamped into the valid trace range.
            int seismicIndexBegin = (int)fProjValue;
            int seismicIndexEnd = seismicIndexBegin + 1;

            if (seismicIndexBegin < 0)
            {
              seismicIndexBegin = 0;
            }

            if (seismicIndexBegin >= nSeismicTraceCount)
            {
              seismicIndexBegin = nSeismicTraceCount - 1;
            }

            if (seismicIndexEnd < 0)
            {
              seismicIndexEnd = 0;
            }

            if (seismicIndexEnd >= nSeismicTraceCount)
            {
              seismicIndexEnd = nSeismicTraceCount - 1;
            }

            // Clamping at the profile ends makes both indices equal, and then that single trace's
            // sample is used without interpolation.
            if (seismicIndexBegin == seismicIndexEnd)
            {
              fSampleValue = refSeismic.SeismicData[seismicIndexBegin].m_arrTraceData[nIndex];
            }
            else
            {
              float fBeginValue = refSeismic.SeismicData[seismicIndexBegin].m_arrTraceData[nIndex];
              float fEndValue = refSeismic.SeismicData[seismicIndexEnd].m_arrTraceData[nIndex];

              // Linear interpolation between neighbouring traces, e.g. fProjValue 3.25 with values
              // 10 and 20 at traces 3 and 4 gives 10 + 10 * 0.25 = 12.5.
              float fDeltaVal = fProjValue - seismicIndexBegin;
              fSampleValue = fBeginValue + (fEndValue - fBeginValue) * fDeltaVal;
            }
          }
          else
          {
            fSampleValue = 0;
          }
        }

        trace.m_arrTraceData[i] = fSampleValue;
      }

      // Min and max are recomputed from the new samples so they describe the extracted trace.
      refTraceNearWell.calculateMinMaxValue();

      return true;
    }
    #endregion
  }
}
