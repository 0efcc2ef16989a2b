/*
 * Resolves the top and bottom depth of a well log interval under an optional depth constraint.
 * Both methods follow the same order of checks. A null constraint, an unselected constraint, or
 * type None falls back to the log's own top or base depth. Well returns the fixed constraint
 * depth, and Horizon looks up the well's pick for the chosen surface through the database adapter
 * and adds the shift. Any other type also falls back to the log depth.
 */
using System.Windows.Forms;

using GW_Util;

namespace GW_Model
{
    public class GW_ModelInterface
    {
        /// <summary>
        /// 获取约束项顶端深度
        /// </summary>
        /// <param name="refLogInfo"></param>
        /// <param name="refDepthConstraint"></param>
        /// <returns></returns>
        public static float getTopConstraintValue(gw_well_log_info refLogInfo, GW_DepthConstraint_EventArgs refDepthConstraint)
        {
            if (refDepthConstraint == null)
            {
                return refLogInfo.m_fTopDepth;
            }

            if (refDepthConstraint.m_bSelectConstraint == false)
            {
                return refLogInfo.m_fTopDepth;
            }

            //无约束
            if (refDepthConstraint.m_enumControlType == GW_Constraint_Type.None)
            {
                return refLogInfo.m_fTopDepth;
            }

            //井或深度约束
            if (refDepthConstraint.m_enumControlType == GW_Constraint_Type.Well)
            {
                // getBottomConstraintValue returns this same field for the Well type, so top and
                // bottom coincide under this constraint.
                return refDepthConstraint.m_fConstraintDepth;
            }

            //沿层约束
            if (refDepthConstraint.m_enumControlType == GW_Constraint_Type.Horizon)
            {
                gw_well_top_data objTopData = new gw_well_top_data();
                bool bRet = GW_DatabaseAdapter.instance().getWellTop(refLogInfo.m_nWellID, refDepthConstraint.m_nPickSurfID, ref objTopData);
                if (bRet == true)
                {
                    // The shift is added to the picked depth; for example, a pick at 2500 with a
                    // shift of -10 gives 2490.
                    return objTopData.m_fDepth + refDepthConstraint.m_fConstraintDepthShift;
                }
                else
                {
                    // A well without a pick on this surface falls back to the log's top depth
                    // instead of failing.
                    return refLogInfo.m_fTopDepth;
                }
            }

            // Constraint types not handled above also fall back to the log's top depth.
            return refLogInfo.m_fTopDepth;
        }

        /// <summary>
        /// 获取约束项底端深度
        /// </summary>
        /// <param name="refLogInfo"></param>
        /// <param name="refDepthConstraint"></param>
        /// <returns></returns>
        public static float getBottomConstraintValue(gw_well_log_info refLogInfo, GW_DepthConstraint_EventArgs refDepthConstraint)
        {
            if (refDepthConstraint == null)
            {
                return refLogInfo.m_fBaseDepth;
            }

            if (refDepthConstraint.m_bSelectConstraint == false)
            {
                return refLogInfo.m_fBaseDepth;
            }

            //无约束
            if (refDepthConstraint.m_enumControlType == GW_Constraint_Type.None)
            {
                return refLogInfo.m_fBaseDepth;
            }

            //井或深度约束
            if (refDepthConstraint.m_enumControlType == GW_Constraint_Type.Well)
            {
                // Same depth as the top for the Well type.
                return refDepthConstraint.m_fConstraintDepth;
            }

            //沿层约束
            if (refDepthConstraint.m_enumControlType == GW_Constraint_Type.Horizon)
            {
                gw_well_top_data objTopData = new gw_well_top_data();
                bool bRet = GW_DatabaseAdapter.instance().getWellTop(refLogInfo.m_nWellID, refDepthConstraint.m_nPickSurfID, ref objTopData);
                if (bRet == true)
                {
                    // Same pick-plus-shift rule as the top, so with a Horizon constraint both
                    // methods return the same depth when the pick exists.
                    return objTopData.m_fDepth + refDepthConstraint.m_fConstraintDepthShift;
                }
                else
                {
                    return refLogInfo.m_fBaseDepth;
                }
            }

            // Unhandled constraint types fall back to the log's base depth.
            return refLogInfo.m_fBaseDepth;
        }
    }
}
