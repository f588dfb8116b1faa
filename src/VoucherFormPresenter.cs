/*
 * Presenter for a voucher entry form: it serves lookups by creating DAO objects on one NHibernate
 * session, and it turns the form's edited data back into entities to save. Save runs the write
 * path in a fixed order. It saves the voucher headers. ConvertToDinhKhoan builds the entries and
 * fills htDeterminant. ConvertToChiTietRow turns each grid row into a detail row linked through
 * htDeterminant and fills htDetailRow. ConvertToThue and ConvertToChiTiet then hang tax rows and
 * catalogue links off those detail rows. Since each step reads what the one before it filled, the
 * order cannot change. The grids follow the column layout that CreateStructureTable builds, and
 * the convert methods find values by those column names and prefixes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Daldadex.Common.Entity;
using Daldadex.Common.Utils;
using Daldadex.DAL;
using NHibernate;
using NHibernate.Type;
using System.Data;
using System.IO;

namespace Daldadex.MVP
{
    public class VoucherFormPresenter
    {
        /// <summary>
        /// Every DAO this presenter creates receives this one session, so all entities it loads,
        /// merges and saves share it.
        /// </summary>
        private ISession normalSession;
        private IVoucherForm _view;
        private TB_ChungTu _model;
        /// <summary>
        /// Maps an entry id (Guid) to the TB_DinhKhoan instance that ConvertToDinhKhoan produced,
        /// which is the merged copy when the entry already existed; ConvertToChiTietRow reads it,
        /// so it must be filled first.
        /// </summary>
        Hashtable htDeterminant = new Hashtable();
        /// <summary>
        /// Maps a detail row id (Guid) to the TB_ChiTietRow instance built by ConvertToChiTietRow;
        /// ConvertToChiTiet reads it to attach items to their rows and to decide which held items
        /// still belong to a row on the form.
        /// </summary>
        Hashtable htDetailRow = new Hashtable();

        /// <summary>
        /// Leaves _view and _model null, so only the lookup methods work on an instance built this
        /// way; Save and the convert methods read _view.
        /// </summary>
        public VoucherFormPresenter()
        {
            normalSession = SupportMethod.OpenISession();
        }

        public VoucherFormPresenter(IVoucherForm view, TB_ChungTu model)
        {
            normalSession = SupportMethod.OpenISession();
            _view = view;
            _model = model;
        }

        public IList<DMS_ChungTuReport> ListChungTuReport(DM_LoaiChungTu lct)
        {
            DM_LoaiChungTuDao dao = new DM_LoaiChungTuDao(normalSession);
            return dao.ListDMSChungTuReport(lct);
        }

        public IList<DM_TaiKhoan> ListAccount(DM_LoaiChungTu lct, int heSo)
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession);
            return dao.ListKind(lct,heSo);
        }

        public IList<DM_TaiKhoan> ListTaiSanPS()
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession);
            return dao.ListTSPS();
        }

        public IList<DM_ChiTiet> ListChiTietPS()
        {
            TB_ChiTietDao dao = new TB_ChiTietDao(normalSession);
            return dao.ListChiTiet();
        }

        public IList<DM_TaiKhoan> ListAccount()
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession);
            return dao.ListAccount();
        }

        public IList<DM_TaiKhoan> ListAccount(string ss)
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession);
            return dao.ListAccount(ss);
        }

        public IList<DM_TaiKhoan> ListAccountRecord()
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession);
            return dao.ListAccountReord();
        }

        public IList<DM_DoiTuong> ListDoiTuong()
        {
            DM_DoiTuongDao dao = new DM_DoiTuongDao(normalSession);
            return dao.List();
        }

        public String CreateCode(Guid IDLoaiCT)
        {
            return null;
        }

        public List<DMS_NhomChiTiet> ListDetailAccount(DM_TaiKhoan IDTaiKhoan)
        {
            DM_TaiKhoanChiTietDao dao = new DM_TaiKhoanChiTietDao(normalSession); 
            return dao.ListLikeAccount(IDTaiKhoan);
        }

        public IList<DMS_NhomChiTiet> ListDetailAccount(String ms)
        {
            DMS_NhomChiTietDao dao = new DMS_NhomChiTietDao(normalSession);
            return dao.ListTax(ms);
        }

        public DM_TaiKhoan GetAccount(Guid IDTaiKhoan)
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession);
            return dao.GetById(IDTaiKhoan, true);
        }

        public IList<TB_DangKyTaiKhoan> ListRegisterAccount(DM_TaiKhoan taiKhoan)
        {
            TB_DangKyTaiKhoanDao dao = new TB_DangKyTaiKhoanDao(normalSession);
            return dao.GetByIDTaiKhoan(taiKhoan);
        }

        /// <summary>
        /// Builds an empty grid schema with one column set per detail group. Columns are first
        /// stored in a SortedDictionary under keys from separate ranges: default groups from 0,
        /// currency groups (type 16) from 50, type 2 groups from 100, type 128 groups from 150, and
        /// unit/quantity/price columns from 200. The sorted keys therefore fix the column order by
        /// kind, whatever order the groups arrive in. Each range has 50 keys; a key reaching the
        /// next range's start that is already taken makes Add throw.
        /// </summary>
        public DataTable CreateStructureTable(IList<DMS_NhomChiTiet> listIDNhom, bool isThue, DM_TaiKhoan tks)
        {
            DataTable data = new DataTable();

            // key table
            DataTable keyTable = new DataTable();
            keyTable.Columns.Add("NAME");
            keyTable.Columns.Add("WIDTH",typeof(int));
            keyTable.Rows.Add(new object[] { "Ma", 80 });
            keyTable.Rows.Add(new object[] { "Ten", 200 });

            int count = 0;
            int number = 100;
            int acc = 150;
            int defaultKey = 0;
            int currencyKey = 50;
            int info = 200;
            SortedDictionary<int, object> listCol = new SortedDictionary<int, object>();
            SortedList list = new SortedList();
            Boolean is_vt_hh = false;

            // True when the Flag of any registration on the account occurs within this
            // comma-joined text of flag names.
            if (tks.TB_DangKyTaiKhoans.Where(tt => "IsThanhPham,IsHangHoa,IsTaiSan,IsVatTu".Contains(tt.Flag)).FirstOrDefault() != null)
            {
                is_vt_hh = true;
            }

            // Distinct drops repeated groups by the element type's equality. count rises by one
            // per group and becomes part of every column name, so the first group with id g gives
            // MA0_g and TEN0_g and the next gives MA1_… and TEN1_….
            foreach (var item in listIDNhom.Distinct())
            {
                switch (item.DMS_NhomType.TypeID)
                {
                    case 2:
                        DataColumn cma = new DataColumn("MA" + count.ToString() + "_" + item.ID.ToString(), typeof(Guid));
                        cma.Caption = item.CaptionMa;
                        DataColumn cten = new DataColumn("TEN" + count.ToString() + "_" + item.ID.ToString(), typeof(String));
                        cten.Caption = item.CaptionTen;
                        listCol.Add(number, cma);
                        number = number + 1;
                        listCol.Add(number, cten);
                        number = number + 1;

                        // Unit, quantity and price columns go only to the first type 2 group,
                        // because the flag is reset right after. They are added in key order DVT,
                        // SoLuong, DonGia.
                        if (is_vt_hh)
                        {
                            DataColumn cdvt = new DataColumn("DVT" + count.ToString() + "_" + item.ID.ToString(), typeof(String));
                            cdvt.Caption = "Đvt";
                            DataColumn cdongia = new DataColumn("DonGia" + count.ToString() + "_" + item.ID.ToString(), typeof(decimal));
                            cdongia.Caption = "Đơn giá";
                            DataColumn csoluong = new DataColumn("SoLuong" + count.ToString() + "_" + item.ID.ToString(), typeof(decimal));
                            csoluong.Caption = "Số lượng";

                            listCol.Add(info, cdvt);
                            info = info + 1;
                            listCol.Add(info, csoluong);
                            info = info + 1;
                            listCol.Add(info, cdongia);
                            info = info + 1;

                            is_vt_hh = false;
                        }

                        count = count + 1;
                        break;

                    case 128:
                        DataColumn ctk = new DataColumn("MA" + count.ToString() + "_" + item.ID.ToString(), typeof(Guid));
                        ctk.Caption = item.CaptionMa;
                        DataColumn ctn = new DataColumn("TEN" + count.ToString() + "_" + item.ID.ToString(), typeof(String));
                        ctn.Caption = item.CaptionTen;

                        listCol.Add(acc, ctk);
                        acc = acc + 1;
                        listCol.Add(acc, ctn);
                        acc = acc + 1;

                        count = count + 1;
                        break;

                    case 16:
                        DataColumn cm = new DataColumn("MA" + count.ToString() + "_" + item.ID.ToString(), typeof(Guid));
                        cm.Caption = item.CaptionMa;
                        DataColumn ce = new DataColumn("TEN" + count.ToString() + "_" + item.ID.ToString(), typeof(String));
                        ce.Caption = item.CaptionTen;
                        DataColumn cnt = new DataColumn("SoTienNT" + count.ToString() + "_" + item.ID.ToString(), typeof(decimal));
                        cnt.Caption = "Ngoại tệ";
                        DataColumn cty = new DataColumn("TyGia" + count.ToString() + "_" + item.ID.ToString(), typeof(decimal));
                        cty.Caption = "Tỷ giá";
                        listCol.Add(currencyKey, cm);
                        currencyKey = currencyKey + 1;
                        listCol.Add(currencyKey, ce);
                        currencyKey = currencyKey + 1;
                        listCol.Add(currencyKey, cnt);
                        currencyKey = currencyKey + 1;
                        listCol.Add(currencyKey, cty);
                        currencyKey = currencyKey + 1;
                        count = count + 1;
                        break;

                    default:
                        DataColumn cmacha = new DataColumn("MA" + count.ToString() + "_" + item.ID.ToString(), typeof(Guid));
                        cmacha.Caption = item.CaptionMa;
                        DataColumn ctencha = new DataColumn("TEN" + count.ToString() + "_" + item.ID.ToString(), typeof(String));
                        ctencha.Caption = item.CaptionTen;

                        listCol.Add(defaultKey, cmacha);
                        defaultKey = defaultKey + 1;
                        listCol.Add(defaultKey, ctencha);
                        defaultKey = defaultKey + 1;

                        count = count + 1;

                        // count was already raised above, so these columns carry the next number:
                        // the first group, of type 4 with id g, gives MA0_g and TEN0_g but DVT1_g,
                        // SoLuong1_g and DonGia1_g. Type 4 groups and type 2 groups share the info
                        // key counter.
                        if (item.DMS_NhomType.TypeID == 4)//mat hang
                        {
                            DataColumn cdvt = new DataColumn("DVT" + count.ToString() + "_" + item.ID.ToString(), typeof(String));
                            cdvt.Caption = "Đvt";
                            DataColumn cdongia = new DataColumn("DonGia" + count.ToString() + "_" + item.ID.ToString(), typeof(decimal));
                            cdongia.Caption = "Đơn giá";
                            DataColumn csoluong = new DataColumn("SoLuong" + count.ToString() + "_" + item.ID.ToString(), typeof(decimal));
                            csoluong.Caption = "Số lượng";

                            listCol.Add(info, cdvt);
                            info = info + 1;
                            listCol.Add(info, csoluong);
                            info = info + 1;
                            listCol.Add(info, cdongia);
                            info = info + 1;

                            is_vt_hh = false;
                        }

                        break;
                }
            }

            // These two id columns always come first. ConvertToChiTietRow, ConvertToThue and
            // ConvertToChiTiet read them by name from every row.
            data.Columns.Add("IDChiTietRow", typeof(Guid));
            data.Columns.Add("IDExtRow", typeof(Guid));

            foreach (var item in listCol)
            {
                data.Columns.Add((DataColumn)item.Value);
            }

            // ConvertToChiTietRow reads SoTien from every row, so the grids passed to it need this
            // column; it is present whenever at least one group or the tax set was requested.
            if (count > 0 || isThue)
            {
                DataColumn ctien = new DataColumn("SoTien", typeof(decimal));
                ctien.Caption = "Thành tiền";

                data.Columns.Add(ctien);
            }

            // ConvertToThue treats a grid as a tax grid by finding the TienThue column, and it
            // reads each of these columns by name. SoTienVND is added before ThueSuat, so the grid
            // order differs from the order in which they are created.
            if (isThue)
            {
                DataColumn cdv = new DataColumn("DonVi", typeof(String));
                cdv.Caption = "Tên đơn vị";
                DataColumn cmthue = new DataColumn("MaSoThue", typeof(String));
                cmthue.Caption = "Mã số thuế";
                DataColumn cseri = new DataColumn("SoSeRi", typeof(String));
                cseri.Caption = "Số sê ri";
                DataColumn chd = new DataColumn("SoHoaDon", typeof(String));
                chd.Caption = "Số hóa đơn";
                DataColumn cnhd = new DataColumn("NgayHoaDon", typeof(DateTime));
                cnhd.Caption = "Ngày hóa đơn";
                DataColumn cmat = new DataColumn("MatHang", typeof(String));
                cmat.Caption = "Mặt hàng";
                DataColumn cts = new DataColumn("ThueSuat", typeof(decimal));
                cts.Caption = "Thuế suất";
                DataColumn cst = new DataColumn("SoTienVND", typeof(decimal));
                cst.Caption = "Doanh số";
                DataColumn ctien = new DataColumn("TienThue", typeof(decimal));
                ctien.Caption = "Tiền thuế";
                DataColumn ctienv = new DataColumn("SoTienVND_T", typeof(decimal));
                ctienv.Caption = "Thành tiền";
                DataColumn cghi = new DataColumn("GhiChu", typeof(String));
                cghi.Caption = "Ghi chú";
                DataColumn cflag = new DataColumn("Flag", typeof(String));

                data.Columns.Add(cdv);
                data.Columns.Add(cmthue);
                data.Columns.Add(cseri);
                data.Columns.Add(chd);
                data.Columns.Add(cnhd);
                data.Columns.Add(cmat);
                data.Columns.Add(cst);
                data.Columns.Add(cts);
                data.Columns.Add(ctien);
                data.Columns.Add(ctienv);
                data.Columns.Add(cghi);
                data.Columns.Add(cflag);
            }

            return data;
        }
        public IList<TB_ChiTietRow> ListCTRow(Guid IDDinhKhoan)
        {
            TB_ChiTietRowDao dao = new TB_ChiTietRowDao(normalSession);
            return dao.HGetByID(IDDinhKhoan);
        }

        public IList<TB_ChiTiet> ListCT(TB_ChiTietRow chiTiet)
        {
            TB_ChiTietDao dao = new TB_ChiTietDao(normalSession);
            return dao.GetByID(chiTiet);
        }

        public IList<TB_ExtRow> ListExtRow(TB_ChiTietRow chiTiet)
        {
            TB_ExtRowDao dao = new TB_ExtRowDao(normalSession);
            return dao.GetByID(chiTiet);
        }
        
        /// <summary>
        /// Takes the first voucher the lookup returns, so the id must match at least one stored
        /// voucher.
        /// </summary>
        public TB_ChungTu GetChungTu(Guid IDChungTu)
        {
            TB_ChungTuDao dao = new TB_ChungTuDao(normalSession);
            return dao.GetByIDChungTu(IDChungTu)[0];
        }

        public IList<TB_DinhKhoan> ListDK(Guid IDChungTu)
        {
            TB_DinhKhoanDao dao = new TB_DinhKhoanDao(normalSession);
            return dao.HGetByID(IDChungTu);
        }

        public void DeleteDK(IList<CO_DinhKhoan> ll)
        {
            TB_DinhKhoanDao dao = new TB_DinhKhoanDao(normalSession);
            dao.Delete(ll);
        }

        /// <summary>
        /// Persists the whole form. listRow holds the ids of the detail rows the voucher had before
        /// editing. ConvertToChiTietRow removes the ids still on the form and, unless isCopy,
        /// deletes the rest. When isCopy is true, new ids are given to tax rows and catalogue items
        /// so they do not overwrite the source voucher's. The calls below must stay in this order
        /// because each convert step reads the hashtables filled by the one before.
        /// </summary>
        public void Save(bool isCopy, System.Collections.ArrayList listRow)
        {
            TB_ChungTuDao dao1 = new TB_ChungTuDao(normalSession);
            dao1.SaveAll(_view.LtChungTu as IList<TB_ChungTu>);
            
            TB_DinhKhoanDao dao = new TB_DinhKhoanDao(normalSession);
            dao.SaveAll(ConvertToDinhKhoan());

            TB_ChiTietRowDao dao3 = new TB_ChiTietRowDao(normalSession);
            dao3.SaveAll(ConvertToChiTietRow(listRow, isCopy));

            TB_ExtRowDao dao2 = new TB_ExtRowDao(normalSession);
            dao2.SaveAll(ConvertToThue(isCopy));

            TB_ChiTietDao dao4 = new TB_ChiTietDao(normalSession);
            dao4.SaveAll(ConvertToChiTiet(isCopy));

            IList<TB_ChungTu> cl = (_view.LtChungTu as IList<TB_ChungTu>);

            // UpdateTax runs only when the view holds at least one voucher, keyed by the first
            // voucher's id.
            if (cl.Count > 0)
            {
                dao2.UpdateTax(cl[0].IDChungTu);
            }
        }

        /// <summary>
        /// Returns the comma-joined account codes on the other side of cOld's offset group: entries
        /// with the same DoiUngOrder, a different id and, for a debit entry, no debit account, or,
        /// for a credit entry, no credit account. For example, debit 111 in group 1 with credits
        /// 511 and 3331 gives "511,3331". With no match the result stays null.
        /// </summary>
        public String AccountOrder(IList<CO_DinhKhoan> list, int order, CO_DinhKhoan cOld)
        {
            String result = null;
            IList<CO_DinhKhoan> listDoiung = null;

            if (cOld.TaiKhoanNo != null)
            {
                listDoiung = list.Where(tt => tt.DoiUngOrder == order && tt.IDDinhKhoan != cOld.IDDinhKhoan && tt.TaiKhoanNo == null).ToList<CO_DinhKhoan>();
            }
            else
            {
                listDoiung = list.Where(tt => tt.DoiUngOrder == order && tt.IDDinhKhoan != cOld.IDDinhKhoan && tt.TaiKhoanCo == null).ToList<CO_DinhKhoan>();
            }

            foreach(CO_DinhKhoan item in listDoiung)
            {
                if (item.TaiKhoanNo != null)
                {
                    if (result == null)
                    {
                        result = item.TaiKhoanNo.Ma;
                    }
                    else
                    {
                        result = result + "," + item.TaiKhoanNo.Ma;
                    }
                }
                else
                {
                    if (result == null)
                    {
                        result = item.TaiKhoanCo.Ma;
                    }
                    else
                    {
                        result = result + "," + item.TaiKhoanCo.Ma;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Rebuilds htDeterminant from the view's entries. A debit entry gets HeSo 1 and its debit
        /// account, and a credit entry gets HeSo -1 and its credit account. Every entry is tied to
        /// the first voucher in LtChungTu. LtDinhKhoan must be a List&lt;CO_DinhKhoan&gt;, since
        /// the as-cast yields null for any other type.
        /// </summary>
        public IList<TB_DinhKhoan> ConvertToDinhKhoan()
        {
            //List chua dinh khoan dua ra giao dien
            htDeterminant.Clear();
            IList<TB_DinhKhoan> list = new List<TB_DinhKhoan>();
            IList<CO_DinhKhoan> listDKView = _view.LtDinhKhoan as List<CO_DinhKhoan>;
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession);

            foreach (var item in listDKView)
            {
                TB_DinhKhoan dinKhoan = new TB_DinhKhoan();
                dinKhoan.IDDinhKhoan = item.IDDinhKhoan;
                dinKhoan.TB_ChungTu = (_view.LtChungTu as IList<TB_ChungTu>)[0];
                dinKhoan.DoiUngOrder = item.DoiUngOrder;

                dinKhoan.TaiKhoanDU = AccountOrder(listDKView, item.DoiUngOrder, item);

                if (item.TaiKhoanNo != null)
                {
                    dinKhoan.DM_TaiKhoan = item.TaiKhoanNo;
                    dinKhoan.HeSo = 1;
                    dinKhoan.Flag = "PS";
                }
                else
                {
                    dinKhoan.DM_TaiKhoan = item.TaiKhoanCo;
                    dinKhoan.HeSo = -1;
                    dinKhoan.Flag = "PS";
                }

                dinKhoan.SoTien = item.SoTien;
                dinKhoan.STT = item.STT;

                // For an entry already stored, Merge returns the session's persistent instance
                // carrying the new values. That instance is what goes into the result and the
                // hashtable, so detail rows later point at the attached object. Two view entries
                // with the same id make Hashtable.Add throw.
                if (normalSession.Get<TB_DinhKhoan>(dinKhoan.IDDinhKhoan) != null)
                {
                    //Da ton tai trong doi tuong, update
                    TB_DinhKhoan dp = normalSession.Merge<TB_DinhKhoan>(dinKhoan);
                    list.Add(dp);

                    htDeterminant.Add(dinKhoan.IDDinhKhoan, dp);
                }
                else
                {
                    list.Add(dinKhoan);
                    htDeterminant.Add(dinKhoan.IDDinhKhoan, dinKhoan);
                }
            }
            return list;
        }

        /// <summary>
        /// True exactly when the grid has a TienThue column, which CreateStructureTable adds only
        /// for tax grids.
        /// </summary>
        public Boolean IsThue(DataTable data)
        {
            foreach (DataColumn dc in data.Columns)
            {
                if (dc.ColumnName == "TienThue")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds one tax row for each row of every grid that has the tax columns. Each HtChiTiet
        /// key is text whose part before the first underscore is an entry Guid, and each value is a
        /// DataTable. Grids without TienThue produce nothing.
        /// </summary>
        public IList<TB_ExtRow> ConvertToThue(Boolean isCopy)
        {
            IList<TB_ExtRow> list = new List<TB_ExtRow>();
            TB_ExtRowDao dao = new TB_ExtRowDao(normalSession);
            foreach (DictionaryEntry de in _view.HtChiTiet)
            {
                Guid IDDinhKhoan = new Guid(de.Key.ToString().Substring(0, de.Key.ToString().IndexOf("_")));
                DataTable data = de.Value as DataTable;

                foreach (DataRow dr in data.Rows)
                {
                    if (IsThue(data))
                    {
                        TB_ExtRow obj = new TB_ExtRow();
                        // The detail row is resolved through the session by the grid's
                        // IDChiTietRow, which relies on Save having already passed the rows from
                        // ConvertToChiTietRow to SaveAll.
                        obj.TB_ChiTietRow = normalSession.Get<TB_ChiTietRow>(new Guid(dr["IDChiTietRow"].ToString()));
                        obj.TienThue = dr["TienThue"].ToDecimal();
                        obj.ThueSuat = dr["ThueSuat"].ToDecimal();
                        obj.SoTienVND = dr["SoTienVND"].ToDecimal();
                        obj.SoTienVND_T = dr["SoTienVND_T"].ToDecimal();
                        obj.SoSeRi = SupportMethod.ToString(dr["SoSeRi"]);
                        obj.SoHoaDon = SupportMethod.ToString(dr["SoHoaDon"]);
                        obj.MatHang = SupportMethod.ToString(dr["MatHang"]);
                        obj.MaSoThue = SupportMethod.ToString(dr["MaSoThue"]);
                        obj.DonVi = SupportMethod.ToString(dr["DonVi"]);
                        // DateTime.Now is passed as the fallback value for the invoice date cell.
                        obj.NgayHoaDon = dr["NgayHoaDon"].ToDateTime(DateTime.Now);
                        obj.Flag = dr["Flag"].ToString(null);
                        IList<TB_ChungTu> cl = (_view.LtChungTu as IList<TB_ChungTu>);

                        if (cl.Count > 0)
                        {
                            obj.NgayGhiSo = cl[0].NgayGhiSo;
                        }
                       
                        // When the row already has a tax id and this is not a copy, the stored tax
                        // row is loaded, overwritten with the grid values and used in place of the
                        // new object. Otherwise a fresh id is assigned, so a copy always produces
                        // new tax rows.
                        if (dr["IDExtRow"] != System.DBNull.Value && !isCopy)
                        {
                            TB_ExtRow itemdp = dao.GetById(dr["IDExtRow"].ToGuid(Guid.NewGuid()), true);
                            itemdp.TB_ChiTietRow = obj.TB_ChiTietRow;
                            itemdp.TienThue = obj.TienThue;
                            itemdp.ThueSuat = obj.ThueSuat;
                            itemdp.SoTienVND = obj.SoTienVND;
                            itemdp.SoTienVND_T = obj.SoTienVND_T;
                            itemdp.SoSeRi = obj.SoSeRi;
                            itemdp.SoHoaDon = obj.SoHoaDon;
                            itemdp.MatHang = obj.MatHang;
                            itemdp.MaSoThue = obj.MaSoThue;
                            itemdp.DonVi = obj.DonVi;
                            itemdp.NgayHoaDon = obj.NgayHoaDon;
                            itemdp.NgayGhiSo = obj.NgayGhiSo;
                            itemdp.Flag = obj.Flag;

                            if (itemdp != null)
                            {
                                obj = itemdp;
                            }
                        }
                        else
                        {
                            obj.IDExtRow = System.Guid.NewGuid();
                        }

                        // A tax row loaded above is found again here and merged. A row with a
                        // fresh id is not found, so it is added as is. The invoice date is written
                        // again onto the merged instance.
                        if (normalSession.Get<TB_ExtRow>(obj.IDExtRow) != null)
                        {
                            //Da ton tai trong doi tuong, update
                            TB_ExtRow dp = normalSession.Merge<TB_ExtRow>(obj);
                            dp.NgayHoaDon = obj.NgayHoaDon;
                            list.Add(dp);
                        }
                        else
                        {
                            list.Add(obj);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Rebuilds htDetailRow with one TB_ChiTietRow per grid row. Every row must already carry a
        /// Guid in IDChiTietRow, because that id is parsed directly.
        /// </summary>
        public IList<TB_ChiTietRow> ConvertToChiTietRow(System.Collections.ArrayList listRow, Boolean isCopy)
        {
            htDetailRow.Clear();
            IList<TB_ChiTietRow> list = new List<TB_ChiTietRow>();
            foreach (DictionaryEntry de in _view.HtChiTiet)
            {
                Guid IDDinhKhoan = new Guid(de.Key.ToString().Substring(0, de.Key.ToString().IndexOf("_")));
                DataTable data = de.Value as DataTable;

                foreach (DataRow dr in data.Rows)
                {
                    TB_ChiTietRow obj = new TB_ChiTietRow();
                    obj.IDChiTietRow = new Guid(dr["IDChiTietRow"].ToString());
                    // The entry comes from htDeterminant by the key's Guid prefix, and its HeSo is
                    // copied, so a row takes the sign of its entry's side. A key with no entry in
                    // the table gives null, and the next line then throws.
                    obj.TB_DinhKhoan = (TB_DinhKhoan)(htDeterminant[IDDinhKhoan]);
                    obj.HeSo = obj.TB_DinhKhoan.HeSo;
                    obj.Flag = "PS";
                    
                    obj.SoTien = dr["SoTien"].ToDecimal();

                    // Removing the ids that are still on the form leaves in listRow only the rows
                    // that were dropped. For example, {A, B, C} with A and C still in the grid
                    // leaves {B}, which is deleted below unless isCopy.
                    if (listRow.Contains(obj.IDChiTietRow))
                    {
                        listRow.Remove(obj.IDChiTietRow);
                    }

                    // Values are found by case-insensitive column-name prefix, matching the names
                    // from CreateStructureTable. When several columns share a prefix, such as two
                    // currency groups, the last one in column order wins.
                    foreach (DataColumn dc in data.Columns)
                    {
                        if (dc.ColumnName.ToUpper().StartsWith("SOLUONG"))
                        {
                            obj.SoLuong = dr[dc].ToDecimal();
                        }

                        if (dc.ColumnName.ToUpper().StartsWith("DONGIA"))
                        {
                            obj.DonGia = dr[dc].ToDecimal();
                        }

                        if (dc.ColumnName.ToUpper().StartsWith("DVT"))
                        {
                            obj.DVT = SupportMethod.ToString(dr[dc]);
                        }

                        if (dc.ColumnName.ToUpper().StartsWith("TYGIA"))
                        {
                            obj.TyGia = dr[dc].ToDecimal();
                        }

                        if (dc.ColumnName.ToUpper().StartsWith("SOTIENNT"))
                        {
                            obj.SoTienNT = dr[dc].ToDecimal();
                        }
                    }

                    if (normalSession.Get<TB_ChiTietRow>(obj.IDChiTietRow) != null)
                    {
                        //Da ton tai trong doi tuong, update
                        TB_ChiTietRow dp = normalSession.Merge<TB_ChiTietRow>(obj);
                        list.Add(dp);
                        htDetailRow.Add(obj.IDChiTietRow, dp);
                    }
                    else
                    {
                        list.Add(obj);
                        htDetailRow.Add(obj.IDChiTietRow, obj);
                    }
                }
            }

            TB_ChiTietRowDao dao = new TB_ChiTietRowDao(normalSession);
            if (!isCopy)
            {
                dao.DeleteCTRow(listRow);
            }
            return list;
        }

        /// <summary>
        /// Turns every filled MA… cell into a TB_ChiTiet linking a catalogue entry to its detail
        /// row. htCTdaluu maps each new item id to the catalogue Guid from the cell, and ll
        /// collects those Guids for one batch lookup.
        /// </summary>
        public IList<TB_ChiTiet> ConvertToChiTiet(Boolean isCopy)
        {
            Hashtable htCTdaluu = new Hashtable();

            DM_ChiTietDao<DM_ChiTiet> dao = new DM_ChiTietDao<DM_ChiTiet>(normalSession);
            IList<TB_ChiTiet> list = new List<TB_ChiTiet>();
            List<Guid> ll = new List<Guid>();

            foreach (DictionaryEntry de in _view.HtChiTiet)
            {
                Guid IDDinhKhoan = new Guid(de.Key.ToString().Substring(0, de.Key.ToString().IndexOf("_")));
                DataTable data = de.Value as DataTable;

                foreach (DataRow dr in data.Rows)
                {
                    foreach (DataColumn dc in data.Columns)
                    {
                        #region DM CHI TIET
                        // StartsWith here is case-sensitive, so the tax columns MatHang and
                        // MaSoThue, whose names begin with "Ma", are not taken as catalogue
                        // columns.
                        if (dc.ColumnName.StartsWith("MA") && SupportMethod.ToString(dr[dc]) != null && dr[dc] != System.DBNull.Value)
                        {
                            TB_ChiTiet obj = new TB_ChiTiet();
                            // The row comes from htDetailRow, so ConvertToChiTietRow must have run
                            // first in the same save.
                            obj.TB_ChiTietRow = (TB_ChiTietRow)htDetailRow[new Guid(dr["IDChiTietRow"].ToString())];
                            ll.Add(new Guid(SupportMethod.ToString(dr[dc])));
                            obj.IDChiTiet = System.Guid.NewGuid();
                            htCTdaluu.Add(obj.IDChiTiet, new Guid(SupportMethod.ToString(dr[dc])));
                            list.Add(obj);
                        }
                        #endregion
                    }
                }
            }

            IList<DM_ChiTiet> dmct = dao.GetList(ll);
            TB_ChiTietDao dao2 = new TB_ChiTietDao(normalSession);

            // Pairs each item with the loaded catalogue entry of the same Guid. If a stored link
            // for the same catalogue entry and row exists and this is not a copy, its id is reused
            // so saving updates it instead of inserting. An item whose Guid is not returned by the
            // lookup keeps DM_ChiTiet null.
            foreach (TB_ChiTiet obj in list)
            {
                foreach (var item in dmct)
                {
                    if (item.ID == (Guid)htCTdaluu[obj.IDChiTiet])
                    {
                        obj.DM_ChiTiet = item;

                        IList<TB_ChiTiet> exist = dao2.GetByIDRow(obj.DM_ChiTiet, obj.TB_ChiTietRow);

                        if (exist.Count > 0 && !isCopy)
                        {
                            obj.IDChiTiet = exist[0].IDChiTiet;
                        }

                        break;
                    }
                }
            }

            // Items the view held that are no longer on the form are added back with the catalogue
            // link cleared, so saving them detaches them; those of removed rows went with their rows.
            // A copy skips this to leave the source voucher intact.
            if (!isCopy)
            {
                // An item counts as still on the form only when the matching step above gave it
                // back a stored IDChiTiet; the freshly generated ids never equal those of the
                // view's items.
                foreach (TB_ChiTiet obj in _view.LtChiTiet)
                {
                    if (!list.Any(tt => tt.IDChiTiet == obj.IDChiTiet) && htDetailRow.ContainsKey(obj.TB_ChiTietRow.IDChiTietRow))
                    {
                        obj.DM_ChiTiet = null;
                        list.Add(obj);
                    }
                }
            }
            return list;
        }

        public Decimal SoDuTK(DM_TaiKhoan tk)
        {
            TB_ChungTuDao dao = new TB_ChungTuDao(normalSession);
            return dao.SoDuTK(tk);
        }

        /// <summary>
        /// Loads the layout options stored under one fixed option id; SaveLayout writes a list back
        /// through the same DAO type.
        /// </summary>
        public IList<DMS_TuyChon> GetLayout()
        {
            DMS_TuyChonDao dao = new DMS_TuyChonDao(normalSession);
            return dao.GetOptionById(new Guid("9E45DCD3-FBB3-44C6-8423-7681D831EBB6"));
        }

        public void SaveLayout(IList<DMS_TuyChon> list)
        {
            DMS_TuyChonDao dao = new DMS_TuyChonDao(normalSession);
            dao.SaveAll(list);
        }

        /// <summary>
        /// Replaces the private settings file with a DataSet holding one "Voucher" table of
        /// name/value pairs, written with its schema. DETAIL stores the negation of ShowDetail, so
        /// ShowDetail true is saved as "False". Numbers and booleans are stored as text in the
        /// string VALUE column.
        /// </summary>
        public void SavePrivate(String startPoint, int height, int width, Boolean max, Boolean ShowDetail)
        {
            if (File.Exists(DaldadexStatic.pathPrivate))
            {
                File.Delete(DaldadexStatic.pathPrivate);
            }

            DataSet private_voucher = new DataSet();

            //khoi tao
            //private voucher
            DataTable dt_vc = new DataTable("Voucher");
            dt_vc.Columns.Add("CONTENT", typeof(String));
            dt_vc.Columns.Add("VALUE", typeof(String));
            dt_vc.Rows.Add(new object[] { "DETAIL", !ShowDetail });
            dt_vc.Rows.Add(new object[] { "START_POINT", startPoint });
            dt_vc.Rows.Add(new object[] { "HEIGHT", height });
            dt_vc.Rows.Add(new object[] { "WIDTH", width });
            dt_vc.Rows.Add(new object[] { "MAX", max });
            private_voucher.Tables.Add(dt_vc);

            private_voucher.WriteXml(DaldadexStatic.pathPrivate, XmlWriteMode.WriteSchema);
        }

        public void Delete(TB_ChungTu chungTu)
        {
            TB_ChungTuDao dao = new TB_ChungTuDao(normalSession);
            dao.Delete(chungTu, true);
        }

        public void DelDoiTuong(DM_DoiTuong dt)
        {
            DM_DoiTuongDao dao = new DM_DoiTuongDao(normalSession);
            dao.Del(dt);
        }

        public int isExistCode(DM_LoaiChungTu lct, String code, Guid idChungTu)
        {
            TB_ChungTuDao dao = new TB_ChungTuDao(normalSession);
            return dao.isExist(lct, code, idChungTu);
        }

        public IList<DMS_ChungTuReport> ListReport(DM_LoaiChungTu lct, int loai)
        {
            DM_LoaiChungTuDao dao = new DM_LoaiChungTuDao(normalSession);
            return dao.ListReport(lct, loai);
        }

        /// <summary>
        /// Walks up the parent chain from start. It adds each element of cl whose ID equals the
        /// current item's Cha, then recurses from that element, and Union drops items that appear
        /// twice. For example, with C.Cha = B and B.Cha = A, starting at C gives [C, B, A]. A null
        /// start gives a list holding only null.
        /// </summary>
        public IList<DM_LoaiChungTu> RecurseReportBack(IList<DM_LoaiChungTu> cl, DM_LoaiChungTu start, int level)
        {
            IList<DM_LoaiChungTu> dkcl = new List<DM_LoaiChungTu>();
            dkcl.Add(start);
            foreach (DM_LoaiChungTu sct in cl)
            {
                if (start != null && sct.ID == start.Cha)
                {
                    dkcl.Add(sct);
                    IList<DM_LoaiChungTu> temp = RecurseReportBack(cl, sct, level + 1);
                    dkcl = dkcl.Union<DM_LoaiChungTu>(temp).ToList<DM_LoaiChungTu>();
                }
            }
            return dkcl;
        }
    }
}
