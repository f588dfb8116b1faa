/*
 * Offers thin wrappers that build a DAO over one shared NHibernate session to list, save or delete
 * rows, plus two exporters that fill an XML template from a DataTable. Every wrapper creates a
 * fresh DAO per call, so the session and its first-level cache are the only state the wrappers
 * share. Four of the five delete methods run inside a transaction, and three of those clear the
 * session first. Each exporter streams a template from a Layout folder beside the assembly, writes
 * generated Cells blocks into its first five sections, appends totals and saves a file named from
 * the month and DaldadexStatic.NamLamViec.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Daldadex.Common.Entity;
using NHibernate;
using Daldadex.Common.Utils;
using Daldadex.DAL;
using System.IO;
using System.Reflection;
using System.Data;
using System.Security;

namespace Daldadex.MVP
{
    /// <summary>
    /// Each instance owns the sessions its constructor opens, and every DAO it builds is handed
    /// normalSession with a null second argument. An entity loaded or saved through one method
    /// therefore stays tracked by that session when the next method runs. The two export methods
    /// touch neither session; they work only on the DataTable passed in, the template file and the
    /// output folder.
    /// </summary>
    public class DetailTaxPresenter
    {
        /// <summary>
        /// The one session given to every DAO built below. Because it is shared across calls, its
        /// first-level cache keeps accumulating entities until DeleteTBChiTiet,
        /// DeleteTBChiTietNotTax or DeleteTBChiTietRow clears it. After such a clear, entities
        /// handed out earlier by this presenter are detached, and later changes to them are no
        /// longer tracked by the session.
        /// </summary>
        ISession normalSession; //Session HQL
        /// <summary>
        /// Opened next to normalSession by both constructors. A stateless session keeps no
        /// first-level cache, so the Clear calls in the delete methods act only on normalSession
        /// and never on this one.
        /// </summary>
        IStatelessSession stateSession; //Session SQL
        /// <summary>
        /// Set only by the two-argument constructor; an instance made with the parameterless
        /// constructor keeps both this field and _model null.
        /// </summary>
        private IDetailTax _view;
        /// <summary>
        /// The second constructor assigns its TB_EXTRowModel argument to this TB_ExtRow field, so
        /// that argument type has to be usable as a TB_ExtRow for the assignment to compile.
        /// </summary>
        private TB_ExtRow _model;

        /// <summary>
        /// Opens both sessions through SupportMethod and leaves the view and model unset. The
        /// query, save and delete methods behave the same whichever constructor built the object,
        /// because none of them reads _view or _model.
        /// </summary>
        public DetailTaxPresenter()
        {
            normalSession = SupportMethod.OpenISession();
            stateSession = SupportMethod.OpenSSession();
        }

        /// <summary>
        /// Opens the same two sessions as the parameterless constructor before storing the view and
        /// model, so if opening a session throws, the constructor fails and no presenter is
        /// returned at all.
        /// </summary>
        public DetailTaxPresenter(IDetailTax view, TB_EXTRowModel model)
        {
            normalSession = SupportMethod.OpenISession();
            stateSession = SupportMethod.OpenSSession();
            this._view = view;
            this._model = model;
        }
        #region DM
        /// <summary>
        /// Hands maNct unchanged to TB_ExtRowDao.GetTaxByNhomCT; no null or empty check happens
        /// here, so what such a value returns is decided by that query. The DAO itself is discarded
        /// after the call, but the entities it loaded stay in normalSession.
        /// </summary>
        public List<DM_ChiTiet> GetListTax(string maNct)
        {
            TB_ExtRowDao thueDAO = new TB_ExtRowDao(normalSession, null);
            return thueDAO.GetTaxByNhomCT(maNct);
        }

        /// <summary>
        /// Like the other wrappers in this region, builds a throwaway TB_ExtRowDao over
        /// normalSession and returns its list as is; the caller receives the DAO's own List
        /// instance, since no copy is made here.
        /// </summary>
        public List<DM_ChiTietCongNo> GetListObject() {
            TB_ExtRowDao thueDAO = new TB_ExtRowDao(normalSession, null);
            return thueDAO.ListObjects();
        }
        /// <summary>
        /// Returns the ListVatTu result unchanged; this layer adds no filtering, sorting or caching
        /// of its own.
        /// </summary>
        public List<DM_ChiTietVatTu> GetListVatTu() {
            TB_ExtRowDao thueDAO = new TB_ExtRowDao(normalSession, null);
            return thueDAO.ListVatTu();
        }
        /// <summary>
        /// Passes flag straight to TB_ExtRowDao.ListTaiKhoan, which does the filtering;
        /// GetAllTaiKhoan below uses a different DAO and takes no filter.
        /// </summary>
        public List<DM_TaiKhoan> GetListTaiKhoan(string flag)
        {
            TB_ExtRowDao TKDAO = new TB_ExtRowDao(normalSession, null);
            return TKDAO.ListTaiKhoan(flag);
        }
        /// <summary>
        /// Unlike GetListTaiKhoan, this goes through DM_TaiKhoanDao rather than TB_ExtRowDao and
        /// passes no filter, so a change to how TB_ExtRowDao selects accounts does not affect this
        /// list.
        /// </summary>
        public List<DM_TaiKhoan> GetAllTaiKhoan()
        {
            DM_TaiKhoanDao TKDAO = new DM_TaiKhoanDao(normalSession, null);
            return TKDAO.GetAll();
        }
        #endregion
        #region TB
        /// <summary>
        /// Returns the DAO's IList for flag. LsVoucherTax further down also takes a flag and
        /// returns TB_ChungTu items, but it calls VoucherTax instead of GetListChungTu, so the two
        /// lists can differ for the same flag.
        /// </summary>
        public IList<TB_ChungTu> GetListChungTu(string flag)
        {
            TB_ExtRowDao thueDAO = new TB_ExtRowDao(normalSession, null);
            return thueDAO.GetListChungTu(flag);
        }
        /// <summary>
        /// Loads every TB_ExtRow through GetAll with no filter, so the result grows with the table;
        /// GetListExtRowByDateFlag is the filtered alternative.
        /// </summary>
        public List<TB_ExtRow> GetListExtRow()
        {
            TB_ExtRowDao thueDAO = new TB_ExtRowDao(normalSession, null);
            return thueDAO.GetAll();
        }

        /// <summary>
        /// month and year reach GetExtByDateFlag without range checks, so a month such as 0 or 13
        /// is passed to the query exactly as given.
        /// </summary>
        public List<TB_ExtRow> GetListExtRowByDateFlag(int month, int year,string flag)
        {
            TB_ExtRowDao thueDAO = new TB_ExtRowDao(normalSession, null);
            return thueDAO.GetExtByDateFlag(month,year,flag);
        }

        /// <summary>
        /// No transaction is opened here, unlike most of the delete methods, so whether the save is
        /// flushed and committed depends on TB_ExtRowDao.SaveRow. The list it returns is passed
        /// through unchanged.
        /// </summary>
        public IList<TB_ExtRow> SaveRow(TB_ExtRow item)
        {
            TB_ExtRowDao thueDAO = new TB_ExtRowDao(normalSession, null);
            return thueDAO.SaveRow(item);
        }

        /// <summary>
        /// Same shape as SaveRow but for TB_ChiTiet, using its own TB_ChiTietDao over the shared
        /// session; again no transaction is opened in this layer.
        /// </summary>
        public IList<TB_ChiTiet> SaveTBChiTiet(TB_ChiTiet item)
        {
            TB_ChiTietDao _ctDAO = new TB_ChiTietDao(normalSession, null);
            return _ctDAO.SaveRow(item);
        }

        /// <summary>
        /// Identical in effect to the SaveRow(TB_ChiTietRow) overload in the TB_RR region: both
        /// build a TB_ChiTietRowDao over normalSession and return its SaveRow result.
        /// </summary>
        public IList<TB_ChiTietRow> SaveTBChiTietRow(TB_ChiTietRow item)
        {
            TB_ChiTietRowDao _ctRDAO = new TB_ChiTietRowDao(normalSession, null);
            return _ctRDAO.SaveRow(item);
        }

        /// <summary>
        /// Deletes by ext.IDExtRow alone, so the other properties of ext play no part. Unlike the
        /// three delete methods after it, this one does not clear the session first. If ext is
        /// null, the property read fails inside the using block after the transaction has begun, so
        /// Commit never runs and the transaction is only disposed.
        /// </summary>
        public void DeleteItem(TB_ExtRow ext)
        {
            TB_ExtRowDao thueDAO = new TB_ExtRowDao(normalSession, null);
            // The transaction brackets just the single DAO delete; Commit runs only when
            // DeleteByIdExtRow returns normally, and the using block disposes the transaction on
            // both the success and the failure path.
            using (ITransaction tx = normalSession.BeginTransaction())
            {
                thueDAO.DeleteByIdExtRow(ext.IDExtRow);
                tx.Commit();
            }
        }

        /// <summary>
        /// Deletes through TB_ExtRowDao.DeleteTBChiTiet with both row and ct, inside its own
        /// transaction; DeleteTBChiTietNotTax is the variant that takes no DM_ChiTiet.
        /// </summary>
        public void DeleteTBChiTiet(TB_ChiTietRow row,DM_ChiTiet ct) {
            // Clear evicts every entity the shared session tracks, so the delete starts without
            // instances cached by earlier calls. row and ct are not reattached here, and objects a
            // caller received earlier from this presenter become detached from the session.
            normalSession.Clear();
                TB_ExtRowDao thueDAO = new TB_ExtRowDao(normalSession, null);
                using (ITransaction tx = normalSession.BeginTransaction())
                {
                    thueDAO.DeleteTBChiTiet(row,ct);
                    tx.Commit();
                }
        }

        /// <summary>
        /// Same sequence as DeleteTBChiTiet: clear the session, open a transaction, call the DAO,
        /// commit. Only the DAO method differs: DeleteTBChiTietNotThue, which receives the row
        /// alone.
        /// </summary>
        public void DeleteTBChiTietNotTax(TB_ChiTietRow row)
        { 
            normalSession.Clear();
            TB_ExtRowDao thueDAO = new TB_ExtRowDao(normalSession, null);
            using (ITransaction tx = normalSession.BeginTransaction())
            {
                thueDAO.DeleteTBChiTietNotThue(row);
                tx.Commit();
            }
        }

        /// <summary>
        /// Third member of the clear-then-transaction group; the DAO's DeleteTBChiTietRow gets the
        /// row. Compare DeleteChiTietRow in the TB_RR region, which deletes by Guid without
        /// clearing the session or opening a transaction.
        /// </summary>
        public void DeleteTBChiTietRow(TB_ChiTietRow row)
        {
            normalSession.Clear();
            TB_ExtRowDao thueDAO = new TB_ExtRowDao(normalSession, null);
            using (ITransaction tx = normalSession.BeginTransaction())
            {
                thueDAO.DeleteTBChiTietRow(row);
                tx.Commit();
            }
        }

        /// <summary>
        /// Turns the DAO count into a code: any positive result from IExistGenerate gives 0, and
        /// zero or a negative result gives 1. For example, a count of 3 returns 0 and a count of 0
        /// returns 1, so callers must read 0 as a match found and 1 as none.
        /// </summary>
        public int isExist(DM_ChiTiet ct, TB_ChiTietRow row)
        {
            TB_ExtRowDao thueDAO = new TB_ExtRowDao(normalSession, null);
            if (thueDAO.IExistGenerate(ct, row) > 0)
                {
                    return 0;
                }
                else {
                    return 1;
                }
        }

        /// <summary>
        /// Calls TB_ExtRowDao.VoucherTax with flag and passes its IList back unchanged.
        /// </summary>
        public IList<TB_ChungTu> LsVoucherTax(string flag) {
            TB_ExtRowDao thueDAO = new TB_ExtRowDao(normalSession, null);
            return thueDAO.VoucherTax(flag);
        }

        /// <summary>
        /// Forwards soCT and flag to TB_ExtRowDao.ListTaiKhoanVAT; the result holds TB_ChiTietRow
        /// items, not DM_TaiKhoan objects.
        /// </summary>
        public IList<TB_ChiTietRow> AccountNotVat(string soCT, string flag) { 
            TB_ExtRowDao cndao = new TB_ExtRowDao(normalSession, null);
            return cndao.ListTaiKhoanVAT(soCT, flag);
        }

        // DSCongNo
        public IList<TB_DinhKhoan> ChungTuDinhKhoan(string soCT,string flag) {
            // Forwards both arguments to listDinhKhoan in the same order and returns its IList;
            // ChungTuTaiKhoan below reaches TB_DinhKhoan rows through a TB_ChiTietRow instead of
            // soCT and flag.
            TB_ExtRowDao cndao = new TB_ExtRowDao(normalSession, null);          
            return cndao.listDinhKhoan(soCT,flag);
        }
        // DSTaiKhoan
        public IList<TB_DinhKhoan> ChungTuTaiKhoan(TB_ChiTietRow ctRow)
        {
            // Same DAO call as ListChungTuTaiKhoan; the two differ only in declared return type,
            // IList here and List there.
            TB_ExtRowDao cndao = new TB_ExtRowDao(normalSession, null);
            return cndao.ListChungTuTaiKhoan(ctRow);
        }

        /// <summary>
        /// Takes the first element of GetListTaiKhoan(Ma), so at least one match must exist: an
        /// empty result makes the index fail, and when several accounts match, every one after the
        /// first is ignored.
        /// </summary>
        public DM_TaiKhoan GetTaiKhoan(string Ma) {
            TB_ExtRowDao cndao = new TB_ExtRowDao(normalSession, null);
            return cndao.GetListTaiKhoan(Ma)[0];
        }

        /// <summary>
        /// Returns the result of the same DAO call as ChungTuTaiKhoan typed as List, so callers
        /// that need List members such as Sort or ForEach can use it without converting.
        /// </summary>
        public List<TB_DinhKhoan> ListChungTuTaiKhoan(TB_ChiTietRow ctRow)
        {
            TB_ExtRowDao cndao = new TB_ExtRowDao(normalSession, null);
            return cndao.ListChungTuTaiKhoan(ctRow);
        }

        #endregion
        #region TB_RR
        /// <summary>
        /// Overloads the TB_ExtRow SaveRow above by parameter type, so the compiler picks this one
        /// for a TB_ChiTietRow argument; it behaves exactly like SaveTBChiTietRow.
        /// </summary>
        public IList<TB_ChiTietRow> SaveRow(TB_ChiTietRow item)
        {
            TB_ChiTietRowDao _ctRDAO = new TB_ChiTietRowDao(normalSession, null);
            return _ctRDAO.SaveRow(item);
        }

        /// <summary>
        /// Deletes by ID through TB_ChiTietRowDao.DeleteByChiTietRow with no transaction and no
        /// session clear here, so commit behaviour is left to the DAO and to any transaction the
        /// caller already has open on normalSession.
        /// </summary>
        public void DeleteChiTietRow(Guid ID)
        {
            TB_ChiTietRowDao _ctRDAO = new TB_ChiTietRowDao(normalSession, null);
            _ctRDAO.DeleteByChiTietRow(ID);
        }

        #endregion

        /// <summary>
        /// Builds the 01_2 output from its Layout template and _dtable. The template is read line
        /// by line; flag counts section opening tags seen so far, and while flag is 1 to 5 the
        /// template's own lines are dropped and replaced by one Cells block per DataTable row whose
        /// MA equals the section number as two digits, "01" to "05". Each block's addresses come
        /// from the running counters COL and COL2, and the rounded amounts of every written row
        /// feed tong and tongthue, which are emitted once the sixth section opens.
        /// </summary>
        public void ExportInput(System.Data.DataTable _dtable, string path, int thang)
        {
            // COL numbers rows for CellID and COL2 for CellID2. They start at 8 and 18 and move in
            // step: each Cells block written adds 1 to both, and each section close adds a fixed
            // gap, so the address of any row depends on how many rows every earlier section
            // produced.
            int COL,COL2;
            COL = 8;
            COL2 = 18;
            // flag counts section opening tags seen so far and selects which block below fills the
            // current section; flag2 records whether the current section has already written a
            // row, and supplies the FirstCell attribute.
            int flag = 0;
            int flag2 = 0;
            // Running sums of SOTIENVIETNAM and TIENTHUE over every data row written in sections 1
            // to 5, each value rounded to a whole number before it is added.
            decimal tong, tongthue;
            tong = tongthue = 0;
            // One guard per section, so the rows of a section are written only once, on the first
            // template line after its opening tag.
            bool section1Written = false;
            bool section2Written = false;
            bool section3Written = false;
            bool section4Written = false;
            // totalsWritten also takes part in the prologue copy check at the top of the loop, not
            // just in guarding the totals block.
            bool totalsWritten = false;
            bool section5Written = false;
            // Holds the whole output; nothing is written to disk until every template line has
            // been processed, so an exception midway leaves any earlier file at the target path as
            // it was.
            StringBuilder ss = new StringBuilder();
            
            // The template is looked up in a Layout folder next to the executing assembly, not in
            // the working directory, so starting the program from another folder still finds it.
            string folderPath = (Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "/Layout");
            // ReadAllLines strips line endings and throws if the template is missing. Every line
            // appended later gets CRLF added, so the output uses CRLF whatever endings the
            // template had.
            string[] lines = File.ReadAllLines(folderPath + "/01_2_GTGT_032011.xml");
            string str, str2, str3, str4, str5;
            // Within one iteration the checks run in a fixed order: copy the line if still before
            // the first section, count and copy any opening tag, generate the block for the
            // section just opened, then copy closing tags and move the counters. Reordering them
            // would put generated cells before their opening tag or shift every later address.
            foreach (string line in lines)
            {
                // Only the prologue before the first section opening is copied verbatim. Once flag
                // leaves 0, template lines other than section opening and closing tags are not
                // copied, which is how the template's own cells are replaced by generated ones.
                if (flag == 0 || (flag == 6 && !totalsWritten))
                {
                    // The Dynamic="1" opening line is left out here because the next check appends
                    // it while counting it; without this guard that line would appear twice in the
                    // output.
                    if (!line.Contains("<Section Dynamic=\"1\" MaxRows=\"0\">"))
                    {
                        ss.Append(line + "\r\n");
                    }
                }

                // Each opening tag raises flag before the section checks below run, so the cells
                // for a section are appended in the same iteration, directly after its opening
                // tag.
                if (line.Contains("<Section Dynamic=\"1\" MaxRows=\"0\">"))
                {
                    flag++;
                    ss.Append(line + "\r\n");
                }
                // A Dynamic="0" opening counts toward flag just like a dynamic one, so section
                // numbering follows the order of both kinds of tag in the template.
                if (line.Contains("<Section Dynamic=\"0\" MaxRows=\"0\">"))
                {
                    flag++;
                    ss.Append(line + "\r\n");
                }
                // The block fires on the very line that carried the opening tag, since flag was
                // raised earlier in this iteration; setting section1Written first keeps the
                // following lines of the section from appending the rows again.
                if (flag == 1 && !section1Written)
                {
                    section1Written = true;
                    // Rows.Count cannot be negative, so this is the empty-table case: one blank
                    // row is written so the section is never left without cells. A null _dtable
                    // fails here, the first place the table is read.
                    if (_dtable.Rows.Count <= 0)
                    {
                        ss.Append("<Cells>\r\n<Cell CellID=\"C_"+COL+"\" CellID2=\"C_"+COL2+"\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"D_"+COL+"\" CellID2=\"G_"+COL2+"\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                        // Advancing both counters treats the blank row like a data row for
                        // addressing; a blank row at C_8 and C_18 leaves COL at 9 and COL2 at 19
                        // before the section close adds its gap.
                        COL++;
                        COL2++;
                    }
                    else
                    {
                        // Reset per section so FirstCell is 0 on the first row each section
                        // writes, even though the previous section left flag2 at 1.
                        flag2 = 0;
                        // Each section scans the whole table, so the table is walked five times
                        // and a row whose MA is not "01" to "05" is written in no section. Within
                        // a section, rows keep the table's order.
                        foreach (DataRow item in _dtable.Rows)
                        {
                            // MA must equal "01" exactly after SupportMethod.ToString; string ==
                            // is ordinal and case-sensitive, so a value such as "1" or " 01" does
                            // not select this section unless SupportMethod.ToString changes it to
                            // "01".
                            if (SupportMethod.ToString(item["MA"]) == "01")
                            {
                                str = null;
                                // A DBNull rate empties both the J and K cells for this row,
                                // whatever TIENTHUE holds; the tongthue update below reads
                                // TIENTHUE directly and does not look at this choice.
                                if (item["THUESUAT"] == DBNull.Value)
                                {
                                    // A missing rate yields an empty Value attribute, whereas the
                                    // blank rows written when nothing matches put 0 in K, so
                                    // anything reading the file back sees the two cases
                                    // differently.
                                    str = "<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                          "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n";
                                }
                                else
                                {
                                    // Rate and amount go in through plain ToString, without
                                    // escaping or rounding, so their text follows the current
                                    // culture, for example a comma decimal separator under a
                                    // culture that uses one.
                                    str = "<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["THUESUAT"].ToString() + "\" StatusID=\"0001\"/>" +
                                          "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["TIENTHUE"].ToString() + "\" StatusID=\"0001\"/>\r\n";
                                }
                                // The date is formatted as day/month/year, and a DBNull date gives
                                // an empty value. The text fields are escaped for the attribute,
                                // and MASOTHUE is trimmed.
                                ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"" + flag2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["KYHIEUHOADON"].ToString()) + "\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["SOHOADON"].ToString()) + "\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" +string.Format("{0:dd/MM/yyyy}", item["NGAYHOADON"]) + "\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["DONVI"].ToString()) + "\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MASOTHUE"].ToString().Trim()) + "\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MATHANG"].ToString()) + "\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["SOTIENVIETNAM"].ToString() + "\" StatusID=\"0001\"/>" +
                                str +
                                  "<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                                tong += Math.Round(SupportMethod.ToDecimal(item["SOTIENVIETNAM"], 0), 0);
                                // TIENTHUE is summed for every written row, including rows whose
                                // rate was DBNull and whose K cell was left empty.
                                tongthue += Math.Round(SupportMethod.ToDecimal(item["TIENTHUE"], 0), 0);
                                // The counters advance once per written row, so a section of n
                                // matching rows occupies CellID rows COL to COL+n-1 and CellID2
                                // rows COL2 to COL2+n-1.
                                COL++;
                                COL2++;
                                // After the first matching row flag2 becomes 1, so FirstCell reads
                                // 0, 1, 1 for a section with three rows.
                                flag2 = 1;
                            }
                        }
                        // No row matched this section's MA in a non-empty table, so the same blank
                        // row as the empty-table branch is written, keeping at least one Cells
                        // block per section.
                        if (flag2 == 0)
                        {
                            // FirstCell is fixed at 0 in this blank row because it is the only row
                            // the section gets.
                            ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                           "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                           "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                           "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                           "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                           "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                           "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                           "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                           "\r\n<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                            COL++;
                            COL2++;
                        }
                    }
                }

                // Same structure as section 1 for MA "02". Its blank rows also carry a J cell
                // written with the literal text shown, and the rows found add to the same tong and
                // tongthue as every other section.
                if (flag == 2 && !section2Written)
                {
                    section2Written = true;
                    if (_dtable.Rows.Count <= 0)
                    {
                        ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0%\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                        COL++;
                        COL2++;
                    }
                    else
                    {
                        flag2 = 0;
                        // The table is walked again from its first row; the order of rows in
                        // _dtable decides the order inside each section, since nothing here sorts
                        // them.
                        foreach (DataRow item in _dtable.Rows)
                        {
                            // Only rows coded "02" land here; COL and COL2 continue from section
                            // 1's last row plus the gap added at its close.
                            if (SupportMethod.ToString(item["MA"]) == "02")
                            {
                                str2 = null;
                                // Each section keeps its own variable for the J and K cells (str2
                                // here), but it is rebuilt from scratch for every matching row, so
                                // nothing carries over between rows.
                                if (item["THUESUAT"] == DBNull.Value)
                                {
                                    str2 = "<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                          "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n";
                                }
                                else
                                {
                                    str2 = "<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["THUESUAT"].ToString() + "\" StatusID=\"0001\"/>" +
                                          "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["TIENTHUE"].ToString() + "\" StatusID=\"0001\"/>\r\n";
                                }
                                // Only the C cell carries FirstCell; the other nine cells of the
                                // block do not, so the first cell of each block alone marks the
                                // section's first row.
                                ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"" + flag2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["KYHIEUHOADON"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["SOHOADON"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + string.Format("{0:dd/MM/yyyy}", item["NGAYHOADON"]) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["DONVI"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\""+SecurityElement.Escape(item["MASOTHUE"].ToString().Trim())+"\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MATHANG"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["SOTIENVIETNAM"].ToString() + "\" StatusID=\"0001\"/>" +
                                        str2 +
                                          "<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                                tong += Math.Round(SupportMethod.ToDecimal(item["SOTIENVIETNAM"], 0), 0);
                                tongthue += Math.Round(SupportMethod.ToDecimal(item["TIENTHUE"], 0), 0);
                                COL++;
                                COL2++;
                                flag2 = 1;
                            }

                        }
                        // A table that has rows but none coded "02" still gets this one blank row,
                        // so a table holding only "01" rows yields data rows in section 1 and a
                        // single blank row in each of sections 2 to 5.
                        if (flag2 == 0)
                        {
                            ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0%\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                            COL++;
                            COL2++;
                        }
                    }
                }

                // Section 3 repeats the pattern for MA "03"; its empty-table blank row has its own
                // J literal, while the no-match blank row below writes 0 in J.
                if (flag == 3 && !section3Written)
                {
                    section3Written = true;
                    if (_dtable.Rows.Count <= 0)
                    {
                        ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"5%\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                        COL++;
                        COL2++;
                    }
                    else
                    {
                        flag2 = 0;
                        foreach (DataRow item in _dtable.Rows)
                        {
                            if (SupportMethod.ToString(item["MA"]) == "03")
                            {
                                str3 = null;
                                if (item["THUESUAT"] == DBNull.Value)
                                {
                                    str3 = "<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                          "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n";
                                }
                                else
                                {
                                    str3 = "<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["THUESUAT"].ToString() + "\" StatusID=\"0001\"/>" +
                                          "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["TIENTHUE"].ToString() + "\" StatusID=\"0001\"/>\r\n";
                                }
                                ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"" + flag2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["KYHIEUHOADON"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["SOHOADON"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + string.Format("{0:dd/MM/yyyy}", item["NGAYHOADON"]) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["DONVI"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MASOTHUE"].ToString().Trim()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MATHANG"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["SOTIENVIETNAM"].ToString() + "\" StatusID=\"0001\"/>" +
                                       str3 +
                                          "<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                                // The rounding here matches the other sections, so every section
                                // contributes to the totals on the same whole-number basis.
                                tong += Math.Round(SupportMethod.ToDecimal(item["SOTIENVIETNAM"], 0),0);
                                tongthue += Math.Round(SupportMethod.ToDecimal(item["TIENTHUE"], 0),0);
                                COL++;
                                COL2++;
                                flag2 = 1;
                            }
                        }
                        // As in the other sections, this blank row also advances COL and COL2, so
                        // a section without data rows still uses exactly one row of addresses.
                        if (flag2 == 0)
                        {
                            ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                   "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                   "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                   "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                   "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                   "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                   "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                   "\r\n<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                   "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                   "\r\n<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                            COL++;
                            COL2++;
                        }
                    }
                }

                // Section 4 handles MA "04"; both of its blank-row variants write 0 in I, J and K.
                if (flag == 4 && !section4Written)
                {
                    section4Written = true;
                    if (_dtable.Rows.Count <= 0)
                    {
                        // Empty table: sections 4 and 5 write the same all-zero blank row, which
                        // differs from section 3's only in the J text.
                        ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                        COL++;
                        COL2++;
                    }
                    else
                    {
                        flag2 = 0;
                        foreach (DataRow item in _dtable.Rows)
                        {
                            if (SupportMethod.ToString(item["MA"]) == "04")
                            {
                                str4 = null;
                                if (item["THUESUAT"] == DBNull.Value)
                                {
                                    str4 = "<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                          "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n";
                                }
                                else
                                {
                                    str4 = "<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["THUESUAT"].ToString() + "\" StatusID=\"0001\"/>" +
                                          "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["TIENTHUE"].ToString() + "\" StatusID=\"0001\"/>\r\n";
                                }
                                // Text fields pass through SecurityElement.Escape, so a quote,
                                // apostrophe, ampersand or angle bracket in DONVI or MATHANG
                                // becomes an entity and cannot end the Value attribute early.
                                ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"" + flag2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["KYHIEUHOADON"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["SOHOADON"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + string.Format("{0:dd/MM/yyyy}", item["NGAYHOADON"]) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["DONVI"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MASOTHUE"].ToString().Trim()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MATHANG"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["SOTIENVIETNAM"].ToString() + "\" StatusID=\"0001\"/>" +
                                       str4 +
                                          "<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                                tong += Math.Round(SupportMethod.ToDecimal(item["SOTIENVIETNAM"], 0), 0);
                                tongthue += Math.Round(SupportMethod.ToDecimal(item["TIENTHUE"], 0), 0);
                                COL++;
                                COL2++;
                                flag2 = 1;
                            }
                        }
                        if (flag2 == 0)
                        {
                            ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                            COL++;
                            COL2++;
                        }
                    }
                }

                // Section 5 handles MA "05" and is the last section whose template lines are
                // replaced; its rows still feed tong and tongthue before the totals are written.
                if (flag == 5 && !section5Written)
                {
                    section5Written = true;
                    if (_dtable.Rows.Count <= 0)
                    {
                        ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                        COL++;
                        COL2++;
                    }
                    else
                    {
                        flag2 = 0;
                        // This is the last full pass over the table; a row with any MA other than
                        // "01" to "05" has now been skipped by all five passes.
                        foreach (DataRow item in _dtable.Rows)
                        {
                            if (SupportMethod.ToString(item["MA"]) == "05")
                            {
                                str5 = null;
                                if (item["THUESUAT"] == DBNull.Value)
                                {
                                    str5 = "<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                          "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n";
                                }
                                else
                                {
                                    str5 = "<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["THUESUAT"].ToString() + "\" StatusID=\"0001\"/>" +
                                          "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["TIENTHUE"].ToString() + "\" StatusID=\"0001\"/>\r\n";
                                }
                                
                                // The NGAYHOADON cell is the only one formatted with a pattern;
                                // the / in dd/MM/yyyy is replaced by the current culture's date
                                // separator, so the written date depends on the machine's culture
                                // settings.
                                ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"" + flag2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["KYHIEUHOADON"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["SOHOADON"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + string.Format("{0:dd/MM/yyyy}", item["NGAYHOADON"]) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["DONVI"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MASOTHUE"].ToString().Trim()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MATHANG"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["SOTIENVIETNAM"].ToString() + "\" StatusID=\"0001\"/>" +
                                       str5 +
                                          "<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                                tong += Math.Round(SupportMethod.ToDecimal(item["SOTIENVIETNAM"], 0), 0);
                                tongthue += Math.Round(SupportMethod.ToDecimal(item["TIENTHUE"], 0), 0);
                                COL++;
                                COL2++;
                                flag2 = 1;
                            }
                        }
                        if (flag2 == 0)
                        {
                            ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                            "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                            "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                            "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                            "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                            "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                            "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                            "\r\n<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                            "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                            "\r\n<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                            COL++;
                            COL2++;
                        }
                    }
                }

                // Runs once, on the line that opens the sixth section: the totals block follows
                // that opening tag, and any section opened after it gets no generated cells
                // because no later check matches a flag above 6.
                if (flag == 6 && !totalsWritten)
                {
                    totalsWritten = true;
                    // tong goes in column F at row COL and column V at row COL2, both taken after
                    // section 5's close moved the counters by 12 and 8.
                    ss.Append("<Cells>\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"V_" + COL2 + "\" Encode=\"1\" Value=\"" + tong.ToString() + "\"/>\r\n");
                    // The two addresses move by different steps: starting from COL 40 and COL2 50,
                    // tong lands at F_40 and V_50 and tongthue at F_41 and V_52.
                    COL++; COL2 += 2;
                    // This cell closes the Cells block; tong and tongthue are written with
                    // decimal.ToString, so they follow the current culture just like the per-row
                    // amounts.
                    ss.Append("<Cell CellID=\"F_" + COL + "\" CellID2=\"V_" + COL2 + "\" Encode=\"1\" Value=\"" + tongthue.ToString() + "\"/>\r\n</Cells>\r\n");
                }

                // "</Sections>" does not contain "</Section>", because an s comes before the
                // closing bracket, so the list's closing tag is copied here and never by the check
                // below.
                if (line.Contains("</Sections>"))
                {
                    // This copy is what keeps the list's closing tag in the output, since the
                    // prologue branch no longer copies ordinary lines once flag has left 0.
                    ss.Append(line + "\r\n");
                }
                // Every line containing a section closing tag is copied, so each generated block
                // ends up between its template opening and closing tags; the counters then skip
                // ahead by a fixed gap before the next section's rows.
                if (line.Contains("</Section>"))
                {
                    ss.Append(line + "\r\n");
                    // Closes of sections 1 to 4 add 4 to both counters; from section 5 on, COL
                    // gains 12 and COL2 gains 8. For example, one row written in section 1 from
                    // COL 8 leaves COL at 9, and the close moves it to 13 with COL2 at 23, where
                    // section 2 starts.
                    if (flag < 5)
                    {
                        // Both counters get the same gap here, so COL2 stays exactly 10 above COL
                        // until section 5 closes.
                        COL += 4;
                        COL2 += 4;
                    }
                    else
                    {
                        // After section 5 closes, COL moves 12 and COL2 only 8, so COL2 ends 6
                        // above COL, which is where the totals block takes its first addresses.
                        COL += 12;
                        COL2 += 8;
                    }
                }

            }
            string thang1;
            thang1  = null;
            
            // Builds the month-plus-year part of the name: month 3 becomes "03" followed by
            // DaldadexStatic.NamLamViec, month 11 becomes "11" followed by it. No range check is
            // made, so 0 gives "00" and -1 gives "0-1".
            if (thang<10)
            {
                thang1 = "0" + thang.ToString() + DaldadexStatic.NamLamViec.ToString();
            }else{
                // Two-digit months are used as they are; 12 gives "12" before the year part.
                thang1 = thang.ToString() + DaldadexStatic.NamLamViec.ToString();
            }
            // path is joined with a forward slash, which Windows file APIs accept; WriteAllText
            // creates the file or replaces one for the same month and year without warning, and
            // throws if the folder does not exist.
            File.WriteAllText(path+ "/01_2_GTGT_" + thang1 + ".xml", ss.ToString());
        }

        /// <summary>
        /// Mirrors ExportInput on the 01_1 Layout template and writes an 01_1 file. Rows are
        /// grouped by MA "01" to "05" in the same way and addressed by the same COL and COL2
        /// scheme; the differences are a third total, tongLOT, a totals block with three cells, and
        /// a gap of 3 on both counters once section 5 has closed.
        /// </summary>
        public void ExportOutPut(System.Data.DataTable _dtable, string path, int thang)
        {
            // Start values and per-row steps match ExportInput, and so do the gaps after sections
            // 1 to 4, so sections 1 to 5 of both files give the same addresses to rows in the same
            // positions.
            int COL, COL2;
            COL = 8;
            COL2 = 18;
            int flag = 0;
            int flag2 = 0;
            // tong gathers rounded SOTIENVIETNAM from sections 1 to 4, tongthue rounded TIENTHUE
            // from the same sections, and tongLOT rounded SOTIENVIETNAM only from sections 2, 3
            // and 4.
            decimal tong, tongthue,tongLOT;
            tong = tongthue = tongLOT= 0;
            // The same six guards as in ExportInput; each flips to true the first time its block
            // runs and then blocks re-entry for the rest of the section.
            bool section1Written = false;
            bool section2Written = false;
            bool section3Written = false;
            bool section4Written = false;
            bool totalsWritten = false;
            bool section5Written = false;
            // Built fully in memory as in ExportInput, so the output file is written only after
            // the last template line has been handled.
            StringBuilder ss = new StringBuilder();
            
            string folderPath = (Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "/Layout");
            // Only the template name differs from ExportInput here; the same Layout folder beside
            // the assembly is used.
            string[] lines = File.ReadAllLines(folderPath + "/01_1_GTGT_032011.xml");
            string str, str2, str3, str4, str5;
            // The loop and its order of checks match ExportInput; only the totals block and the
            // gap after section 5 differ.
            foreach (string line in lines)
            {
                // Same prologue rule as ExportInput: template lines are copied unchanged only
                // until the first section opens.
                if (flag == 0 || (flag == 6 && !totalsWritten))
                {
                    if (!line.Contains("<Section Dynamic=\"1\" MaxRows=\"0\">"))
                    {
                        ss.Append(line + "\r\n");
                    }
                }

                if (line.Contains("<Section Dynamic=\"1\" MaxRows=\"0\">"))
                {
                    flag++;
                    ss.Append(line + "\r\n");
                }
                if (line.Contains("<Section Dynamic=\"0\" MaxRows=\"0\">"))
                {
                    flag++;
                    ss.Append(line + "\r\n");
                }
                // Section 1 writes no J cell in either blank-row variant, as in ExportInput, while
                // its data rows do carry J and K.
                if (flag == 1 && !section1Written)
                {
                    section1Written = true;
                    if (_dtable.Rows.Count <= 0)
                    {
                        ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                        COL++;
                        COL2++;
                    }
                    else
                    {
                        flag2 = 0;
                        foreach (DataRow item in _dtable.Rows)
                        {
                            // Row selection, escaping and FirstCell handling match ExportInput's
                            // section 1; only rows whose MA reads "01" are written here.
                            if (SupportMethod.ToString(item["MA"]) == "01")
                            {
                                str = null;
                                if (item["THUESUAT"] == DBNull.Value)
                                {
                                    str = "<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                          "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n";
                                }
                                else
                                {
                                    str = "<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["THUESUAT"].ToString() + "\" StatusID=\"0001\"/>" +
                                          "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["TIENTHUE"].ToString() + "\" StatusID=\"0001\"/>\r\n";
                                }
                                ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"" + flag2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["KYHIEUHOADON"].ToString()) + "\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["SOHOADON"].ToString()) + "\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" +string.Format("{0:dd/MM/yyyy}", item["NGAYHOADON"]) + "\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["DONVI"].ToString()) + "\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MASOTHUE"].ToString().Trim()) + "\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MATHANG"].ToString()) + "\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["SOTIENVIETNAM"].ToString() + "\" StatusID=\"0001\"/>" +
                                str +
                                  "<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                                tong += Math.Round(SupportMethod.ToDecimal(item["SOTIENVIETNAM"], 0), 0);
                                tongthue += Math.Round(SupportMethod.ToDecimal(item["TIENTHUE"], 0), 0);
                                COL++;
                                COL2++;
                                flag2 = 1;
                            }
                        }
                        if (flag2 == 0)
                        {
                            ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                           "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                           "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                           "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                           "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                           "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                           "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                           "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                           "\r\n<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                            COL++;
                            COL2++;
                        }
                    }
                }

                // Section 2 writes 0 in J for both of its blank-row variants, rather than the
                // literal the input export uses.
                if (flag == 2 && !section2Written)
                {
                    section2Written = true;
                    if (_dtable.Rows.Count <= 0)
                    {
                        ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                        COL++;
                        COL2++;
                    }
                    else
                    {
                        flag2 = 0;
                        foreach (DataRow item in _dtable.Rows)
                        {
                            if (SupportMethod.ToString(item["MA"]) == "02")
                            {
                                str2 = null;
                                if (item["THUESUAT"] == DBNull.Value)
                                {
                                    str2 = "<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                          "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n";
                                }
                                else
                                {
                                    str2 = "<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["THUESUAT"].ToString() + "\" StatusID=\"0001\"/>" +
                                          "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["TIENTHUE"].ToString() + "\" StatusID=\"0001\"/>\r\n";
                                }
                                ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"" + flag2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["KYHIEUHOADON"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["SOHOADON"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + string.Format("{0:dd/MM/yyyy}", item["NGAYHOADON"]) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["DONVI"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\""+SecurityElement.Escape(item["MASOTHUE"].ToString().Trim())+"\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MATHANG"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["SOTIENVIETNAM"].ToString() + "\" StatusID=\"0001\"/>" +
                                        str2 +
                                          "<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                                tong += Math.Round(SupportMethod.ToDecimal(item["SOTIENVIETNAM"], 0), 0);
                                // Each matching row adds its rounded amount twice, once to tong
                                // and once to tongLOT, so rows of 100 and 250.5 in this section
                                // raise both totals by 350, since 250.5 rounds to the even 250.
                                tongLOT += Math.Round(SupportMethod.ToDecimal(item["SOTIENVIETNAM"], 0), 0);
                                tongthue += Math.Round(SupportMethod.ToDecimal(item["TIENTHUE"], 0), 0);
                                COL++;
                                COL2++;
                                flag2 = 1;
                            }

                        }
                        // Only written data rows add to tongLOT, so a section that gets just this
                        // blank row leaves it unchanged.
                        if (flag2 == 0)
                        {
                            ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                            COL++;
                            COL2++;
                        }
                    }
                }

                if (flag == 3 && !section3Written)
                {
                    section3Written = true;
                    if (_dtable.Rows.Count <= 0)
                    {
                        ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                        COL++;
                        COL2++;
                    }
                    else
                    {
                        flag2 = 0;
                        foreach (DataRow item in _dtable.Rows)
                        {
                            if (SupportMethod.ToString(item["MA"]) == "03")
                            {
                                str3 = null;
                                if (item["THUESUAT"] == DBNull.Value)
                                {
                                    str3 = "<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                          "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n";
                                }
                                else
                                {
                                    str3 = "<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["THUESUAT"].ToString() + "\" StatusID=\"0001\"/>" +
                                          "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["TIENTHUE"].ToString() + "\" StatusID=\"0001\"/>\r\n";
                                }
                                ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"" + flag2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["KYHIEUHOADON"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["SOHOADON"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + string.Format("{0:dd/MM/yyyy}", item["NGAYHOADON"]) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["DONVI"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MASOTHUE"].ToString().Trim()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MATHANG"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["SOTIENVIETNAM"].ToString() + "\" StatusID=\"0001\"/>" +
                                       str3 +
                                          "<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                                tong += Math.Round(SupportMethod.ToDecimal(item["SOTIENVIETNAM"], 0),0);
                                tongLOT += Math.Round(SupportMethod.ToDecimal(item["SOTIENVIETNAM"], 0),0);
                                tongthue += Math.Round(SupportMethod.ToDecimal(item["TIENTHUE"], 0),0);
                                COL++;
                                COL2++;
                                flag2 = 1;
                            }
                        }
                        if (flag2 == 0)
                        {
                            ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                   "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                   "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                   "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                   "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                   "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                   "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                   "\r\n<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                   "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                   "\r\n<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                            COL++;
                            COL2++;
                        }
                    }
                }

                if (flag == 4 && !section4Written)
                {
                    section4Written = true;
                    if (_dtable.Rows.Count <= 0)
                    {
                        ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                 "\r\n<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                        COL++;
                        COL2++;
                    }
                    else
                    {
                        flag2 = 0;
                        foreach (DataRow item in _dtable.Rows)
                        {
                            if (SupportMethod.ToString(item["MA"]) == "04")
                            {
                                str4 = null;
                                if (item["THUESUAT"] == DBNull.Value)
                                {
                                    str4 = "<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                          "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n";
                                }
                                else
                                {
                                    str4 = "<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["THUESUAT"].ToString() + "\" StatusID=\"0001\"/>" +
                                          "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["TIENTHUE"].ToString() + "\" StatusID=\"0001\"/>\r\n";
                                }
                                ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"" + flag2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["KYHIEUHOADON"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["SOHOADON"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + string.Format("{0:dd/MM/yyyy}", item["NGAYHOADON"]) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["DONVI"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MASOTHUE"].ToString().Trim()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MATHANG"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["SOTIENVIETNAM"].ToString() + "\" StatusID=\"0001\"/>" +
                                       str4 +
                                          "<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                                tong += Math.Round(SupportMethod.ToDecimal(item["SOTIENVIETNAM"], 0), 0);
                                 tongLOT += Math.Round(SupportMethod.ToDecimal(item["SOTIENVIETNAM"], 0), 0);
                                tongthue += Math.Round(SupportMethod.ToDecimal(item["TIENTHUE"], 0), 0);
                                COL++;
                                COL2++;
                                flag2 = 1;
                            }
                        }
                        if (flag2 == 0)
                        {
                            ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                            COL++;
                            COL2++;
                        }
                    }
                }

                // Section 5 handles MA "05" with the same blank-row fallbacks as sections 2 to 4.
                if (flag == 5 && !section5Written)
                {
                    section5Written = true;
                    if (_dtable.Rows.Count <= 0)
                    {
                        ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                  "\r\n<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                        COL++;
                        COL2++;
                    }
                    else
                    {
                        flag2 = 0;
                        foreach (DataRow item in _dtable.Rows)
                        {
                            if (SupportMethod.ToString(item["MA"]) == "05")
                            {
                                str5 = null;
                                if (item["THUESUAT"] == DBNull.Value)
                                {
                                    str5 = "<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                          "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n";
                                }
                                else
                                {
                                    str5 = "<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["THUESUAT"].ToString() + "\" StatusID=\"0001\"/>" +
                                          "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["TIENTHUE"].ToString() + "\" StatusID=\"0001\"/>\r\n";
                                }
                                
                                // Rows coded "05" are written with the same ten cells and the same
                                // escaping as in the earlier sections.
                                ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"" + flag2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["KYHIEUHOADON"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["SOHOADON"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + string.Format("{0:dd/MM/yyyy}", item["NGAYHOADON"]) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["DONVI"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MASOTHUE"].ToString().Trim()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MATHANG"].ToString()) + "\" StatusID=\"0001\"/>" +
                                       "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["SOTIENVIETNAM"].ToString() + "\" StatusID=\"0001\"/>" +
                                       str5 +
                                          "<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                                COL++;
                                COL2++;
                                flag2 = 1;
                            }
                        }
                        if (flag2 == 0)
                        {
                            ss.Append("<Cells>\r\n<Cell CellID=\"C_" + COL + "\" CellID2=\"C_" + COL2 + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                            "\r\n<Cell CellID=\"D_" + COL + "\" CellID2=\"G_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                            "\r\n<Cell CellID=\"E_" + COL + "\" CellID2=\"M_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                            "\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"R_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                            "\r\n<Cell CellID=\"G_" + COL + "\" CellID2=\"X_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                            "\r\n<Cell CellID=\"H_" + COL + "\" CellID2=\"AB_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>" +
                                            "\r\n<Cell CellID=\"I_" + COL + "\" CellID2=\"AF_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                            "\r\n<Cell CellID=\"J_" + COL + "\" CellID2=\"AJ_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                            "\r\n<Cell CellID=\"K_" + COL + "\" CellID2=\"AN_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>" +
                                            "\r\n<Cell CellID=\"L_" + COL + "\" CellID2=\"AR_" + COL2 + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                            COL++;
                            COL2++;
                        }
                    }
                }

                // Runs once, when the sixth section opens, and writes three cells in column F on
                // consecutive COL rows while COL2 moves out of order.
                if (flag == 6 && !totalsWritten)
                {
                    totalsWritten = true;
                    ss.Append("<Cells>\r\n<Cell CellID=\"F_" + COL + "\" CellID2=\"V_" + COL2 + "\" Encode=\"1\" Value=\"" + tong.ToString() + "\"/>\r\n");
                    // Starting from COL 40 and COL2 50: tong goes to F_40 and V_50, then COL2
                    // jumps 4 so tongthue goes to F_41 and V_54, then COL2 drops 2 so tongLOT goes
                    // to F_42 and V_52. Down the V column the order is therefore tong, tongLOT,
                    // tongthue.
                    COL++; COL2 += 4;
                    ss.Append("<Cell CellID=\"F_" + COL + "\" CellID2=\"V_" + COL2 + "\" Encode=\"1\" Value=\"" + tongthue.ToString() + "\"/>\r\n");
                    COL++; COL2 -= 2;
                    // This cell closes the Cells block; the counters are not moved again before
                    // the sixth section's closing tag adds its gap of 3.
                    ss.Append("<Cell CellID=\"F_" + COL + "\" CellID2=\"V_" + COL2 + "\" Encode=\"1\" Value=\"" + tongLOT.ToString() + "\"/>\r\n</Cells>\r\n");
                }

                if (line.Contains("</Sections>"))
                {
                    ss.Append(line + "\r\n");
                }
                if (line.Contains("</Section>"))
                {
                    ss.Append(line + "\r\n");
                    // Same close handling as ExportInput for sections 1 to 4, but from section 5
                    // on both counters gain only 3; a section 5 ending with COL 30 and COL2 40
                    // puts the first total at F_33 and V_43.
                    if (flag < 5)
                    {
                        COL += 4;
                        COL2 += 4;
                    }
                    else
                    {
                        COL += 3;
                        COL2 += 3;
                    }
                }

            }
            string thang1;
            thang1 = null;
            
            // Same month padding as ExportInput: single-digit months get a leading zero before
            // DaldadexStatic.NamLamViec.
            if (thang<10)
            {
                thang1 = "0" + thang.ToString() + DaldadexStatic.NamLamViec.ToString();
            }else{
                thang1 = thang.ToString() + DaldadexStatic.NamLamViec.ToString();
            }
            // Only the 01_1 prefix separates this file from ExportInput's 01_2 file for the same
            // month, so both can sit in one folder; a second export of the same kind and month
            // replaces the first.
            File.WriteAllText(path + "/01_1_GTGT_" + thang1 + ".xml", ss.ToString());
        }
    }
}
