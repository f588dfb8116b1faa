/*
 * Supplies a report screen with the full account list and with report definitions for a voucher
 * type. It also walks a caller-supplied voucher-type list upward from a starting type. Each
 * instance opens one regular session at construction and gives it, with a null stateless session,
 * to every DAO it builds.
 */
using System.Collections.Generic;
using System.Linq;
using Daldadex.Common.Entity;
using Daldadex.DAL;
using Daldadex.Common.Utils;
using NHibernate;
using System.Collections;

namespace Daldadex.MVP
{
    public class ReportMainPresenter
    {
        private NHibernate.ISession normalSession;
        private IReportMainPresenter _view;
        private TB_ChungTu _model;

        System.Collections.Hashtable htDeterminant = new System.Collections.Hashtable();
        System.Collections.Hashtable htDetailRow = new System.Collections.Hashtable();


        public ReportMainPresenter()
        {
            normalSession = SupportMethod.OpenISession();
        }
        public ReportMainPresenter(IReportMainPresenter view, TB_ChungTu model)
        {
            normalSession = SupportMethod.OpenISession();
            _view = view;
            _model = model;
        }

         /// <summary>
        /// lấy dánh sách tài khoản
        /// </summary>
        /// <returns></returns>
        public IList<DM_TaiKhoan> ListAccount()
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession,null);
            return dao.GetAll();
        }

        /// <summary>
        /// lấy danh sách report theo loại chứng từ
        /// </summary>
        /// <param name="lct"></param>
        /// <returns></returns>
        public IList<DMS_ChungTuReport> ListReport(DM_LoaiChungTu lct, int loai)
        {
            // Same DAO call as ListReport in ListVoucherPresenter, but null is passed in place of
            // a stateless session.
            DM_LoaiChungTuDao dao = new DM_LoaiChungTuDao(normalSession, null);
            return dao.ListReport(lct, loai);
        }

        /// <summary>
        /// đệ quy để lấy danh sách tất cả mã cha
        /// </summary>
        /// <param name="cl"></param>
        /// <param name="start"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public IList<DM_LoaiChungTu> RecurseReportBack(IList<DM_LoaiChungTu> cl, DM_LoaiChungTu start, int level)
        {
            // Example: with A.Cha = B and B.Cha = C, starting at A, the result is [A, B, C]. If
            // start is null, the result holds a single null, and the loop adds nothing because
            // each match needs a non-null start.
            IList<DM_LoaiChungTu> rowList = new List<DM_LoaiChungTu>();
            rowList.Add(start);
            foreach (DM_LoaiChungTu node in cl)
            {
                if (start != null && node.ID == start.Cha)
                {
                    rowList.Add(node);
                    IList<DM_LoaiChungTu> nodeList = RecurseReportBack(cl, node, level + 1);
                    // Union keeps each node once, though node also heads nodeList.
                    rowList = rowList.Union(nodeList).ToList<DM_LoaiChungTu>();
                }
            }

            return rowList;
        }
    }
}
