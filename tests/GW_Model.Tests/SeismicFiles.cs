/*
 * Writes small binary seismic files for the reader tests, and guards calls that open a modal
 * progress dialog. writeCube writes seven int32 geometry values, then six doubles of corner
 * geometry, then every trace in inline-major order. writeGathers writes the same seven ints, then
 * one int64 file offset per CDP, then for each CDP that has a gather its trace count, trace
 * headers and samples. runWithProgressDialog runs a call on the UI thread while a WinForms timer
 * waits to close every open form after ten seconds. If the timer had to close them, the test
 * fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GW_Model.Tests
{
    // 测试用的小地震文件（格式见CubeReaderIOForCPlus、PreseisReaderIOForCPlus文件头），以及进度对话框的超时保护
    public static class SeismicFiles
    {
        public static string newFolder()
        {
            // A new random folder on each call keeps tests from sharing files. The caller is
            // responsible for deleting it.
            string strDir = Path.Combine(Path.GetTempPath(), "gw9_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            return strDir;
        }

        // arrGeom：最小线号、最大线号、线号增量、最小道号、最大道号、道号增量、道长；arrCorner：原点X、Y，线号方向dX、dY，道号方向dX、dY
        public static string writeCube(string strDir, int[] arrGeom, double[] arrCorner, Func<int, int, int, float> funcValue)
        {
            string strPath = Path.Combine(strDir, "cube.dat");
            using (BinaryWriter objBw = new BinaryWriter(File.Create(strPath)))
            {
                // The header is 7 ints of 4 bytes (28 bytes) plus 6 doubles of 8 bytes (48 bytes),
                // so trace data starts at byte 76.
                foreach (int n in arrGeom)
                {
                    objBw.Write(n);
                }
                foreach (double f in arrCorner)
                {
                    objBw.Write(f);
                }
                // Loops follow the increments. For example, geometry 10..12 step 1, 20..24 step 2
                // and trace length 4 gives 3 × 3 × 4 = 36 float samples.
                for (int il = arrGeom[0]; il <= arrGeom[1]; il += arrGeom[2])
                {
                    for (int xl = arrGeom[3]; xl <= arrGeom[4]; xl += arrGeom[5])
                    {
                        for (int j = 0; j < arrGeom[6]; j++)
                        {
                            objBw.Write(funcValue(il, xl, j));
                        }
                    }
                }
            }
            return strPath;
        }

        // dicGather：(线号,道号) -> 各道的炮检距、方位角、入射角；第t道第j个采样值为funcValue(线号,道号,t,j)；不在字典中的CDP没有道集
        public static string writeGathers(string strDir, int[] arrGeom, Dictionary<(int, int), float[][]> dicGather,
            Func<int, int, int, int, float> funcValue)
        {
            string strPath = Path.Combine(strDir, "gather.dat");
            // The CDP list is built in inline-major order. The offset table and the data section
            // are both written in this same order.
            List<(int, int)> lstCdp = new List<(int, int)>();
            for (int il = arrGeom[0]; il <= arrGeom[1]; il += arrGeom[2])
            {
                for (int xl = arrGeom[3]; xl <= arrGeom[4]; xl += arrGeom[5])
                {
                    lstCdp.Add((il, xl));
                }
            }
            using (BinaryWriter objBw = new BinaryWriter(File.Create(strPath)))
            {
                foreach (int n in arrGeom)
                {
                    objBw.Write(n);
                }
                // Gather data starts after the 28-byte header and one 8-byte offset per CDP. For
                // inlines 5..6 and crosslines 1..2 that is 4 CDPs, so 28 + 32 = 60.
                long nPos = 7 * 4 + lstCdp.Count * 8L;
                foreach ((int, int) objCdp in lstCdp)
                {
                    float[][] arrHeader;
                    if (dicGather.TryGetValue(objCdp, out arrHeader))
                    {
                        objBw.Write(nPos);
                        // Each gather takes 4 bytes for its count, plus for each trace 12 bytes of
                        // header and 4 bytes per sample. A 3-trace gather with 3 samples takes 4 +
                        // 3 × (12 + 12) = 76 bytes, so the next gather starts 76 bytes later.
                        nPos += 4 + arrHeader.Length * (3 * 4 + arrGeom[6] * 4L);
                    }
                    else
                    {
                        // A zero offset marks a CDP with no gather. A real offset is never zero,
                        // because data always starts after the header.
                        objBw.Write(0L);
                    }
                }
                // This second pass walks the same order and the same subset of CDPs as the offset
                // pass, so each written gather lands at its recorded offset.
                foreach ((int, int) objCdp in lstCdp.Where(x => dicGather.ContainsKey(x)))
                {
                    float[][] arrHeader = dicGather[objCdp];
                    objBw.Write(arrHeader.Length);
                    // All three header floats of every trace in a gather come before any of that
                    // gather's samples.
                    foreach (float[] arrTrace in arrHeader)
                    {
                        objBw.Write(arrTrace[0]);
                        objBw.Write(arrTrace[1]);
                        objBw.Write(arrTrace[2]);
                    }
                    for (int t = 0; t < arrHeader.Length; t++)
                    {
                        for (int j = 0; j < arrGeom[6]; j++)
                        {
                            objBw.Write(funcValue(objCdp.Item1, objCdp.Item2, t, j));
                        }
                    }
                }
            }
            return strPath;
        }

        // 运行会弹出模态进度对话框的调用；对话框应由后台任务结束时关闭，否则10秒后由计时器关闭并判失败
        public static bool runWithProgressDialog(Func<bool> funcCall)
        {
            bool bForced = false;
            // A Windows Forms timer ticks through the UI thread's message loop, so it can fire
            // while a modal dialog is pumping messages inside funcCall.
            Timer objTimer = new Timer();
            objTimer.Interval = 10000;
            objTimer.Tick += (s, e) =>
            {
                objTimer.Stop();
                bForced = true;
                // ToList copies the open forms first, because closing a form removes it from
                // Application.OpenForms during the loop.
                foreach (Form objForm in Application.OpenForms.Cast<Form>().ToList())
                {
                    objForm.Close();
                }
            };
            objTimer.Start();
            bool bRet;
            try
            {
                bRet = funcCall();
            }
            finally
            {
                // The timer is stopped in finally, so it cannot fire and close forms during a
                // later test.
                objTimer.Stop();
                objTimer.Dispose();
            }
            // The assertion runs before the result is returned, so a forced close fails the test
            // even if funcCall returned true.
            Assert.False(bForced, "the progress dialog was not closed by its worker");
            return bRet;
        }
    }
}
