/*
 * These xUnit tests check the accounting presenters against a test database. They cover voucher
 * types (DM_LoaiChungTu) and their parent link through Cha, links from types to accounts, reports
 * and detail groups, stored images and forms, report line and column definitions, and grid
 * layouts. Each test builds rows with unique codes from TestDatabase.Code and saves them directly
 * with TestDatabase.Save or through a presenter. It then reads them back, often through a new
 * presenter instance, and matches rows by their own IDs. The Type, Report and Group helpers at the
 * end build unsaved entities with fresh Guids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daldadex.Common.Entity;
using Daldadex.Common.Utils;
using Daldadex.MVP;
using Xunit;

namespace Daldadex.Tests
{
    /// <summary>
    /// Checks find rows by their own ID or code with Contains or a Single predicate rather than
    /// counting whole tables, because rows from other tests may share the database.
    /// </summary>
    public class VoucherTypeTests
    {
        [Fact]
        public void VoucherTypesAreCheckedSavedListedAndDeleted()
        {
            // Every code in this test starts from ma, so the child's code ma + "C" cannot clash
            // with rows saved elsewhere.
            string ma = TestDatabase.Code("LCT");
            ActionAccountingPresenter presenter = new ActionAccountingPresenter();
            // The parent gets IsSystem and no Cha. The checks below expect isSystem to give 0 for
            // it and 1 for the child, which has Cha set.
            DM_LoaiChungTu parent = presenter.SaveRow(new DM_LoaiChungTu { Ma = ma, Ten = "Cha", IsSystem = true });
            // SaveAll returns the saved list, and the Single predicate picks the child from it.
            // The assertion fails if no item or more than one item has that code.
            DM_LoaiChungTu child = Assert.Single(presenter.SaveAll(new List<DM_LoaiChungTu> { new DM_LoaiChungTu { Ma = ma + "C", Ten = "Con", Cha = parent.ID } }), t => t.Ma == ma + "C");

            // A second presenter does the reads, so the results come from what was stored, not
            // from state held by the saving instance.
            ActionAccountingPresenter reader = new ActionAccountingPresenter();
            // A type with a fresh ID but the parent's code is expected to count as 0, while the
            // stored parent counts as 1.
            Assert.Equal(0, reader.isExist(new DM_LoaiChungTu { ID = Guid.NewGuid(), Ma = ma }));
            Assert.Equal(1, reader.isExist(parent));
            Assert.Equal(0, reader.isSystem(parent));
            Assert.Equal(1, reader.isSystem(child));
            Assert.Equal("Con", Assert.Single(reader.GetTypeVocher(), t => t.ID == child.ID).Ten);
            Assert.Contains(reader.GetAllCha(), t => t.ID == parent.ID);
            Assert.DoesNotContain(reader.GetAllCha(), t => t.ID == child.ID);
            // GetLoaiCTByMa is expected to leave out the row whose ID is passed. With parent.ID
            // nothing else has code ma, so the list is empty. With child.ID the parent is the one
            // match, since the child's code is ma + "C".
            Assert.Empty(reader.GetLoaiCTByMa(ma, parent.ID));
            Assert.Equal(parent.ID, Assert.Single(reader.GetLoaiCTByMa(ma, child.ID)).ID);

            // Deleting the child must leave its parent in place; the read after it uses a new
            // presenter.
            reader.DeleteItem(child);
            List<DM_LoaiChungTu> left = new ActionAccountingPresenter().GetTypeVocher();
            Assert.DoesNotContain(left, t => t.ID == child.ID);
            Assert.Contains(left, t => t.ID == parent.ID);
        }

        [Fact]
        public void VoucherTypeLinksFormsAndImagesAreLookedUp()
        {
            // Type(null) gives a root type that is not saved yet; it is saved together with the
            // form and image on the next lines.
            DM_LoaiChungTu lct = Type(null);
            DMS_Forms form = new DMS_Forms { ID = Guid.NewGuid(), Ma = TestDatabase.Code("F"), Ten = "Phieu" };
            DMS_ThuVienAnh image = new DMS_ThuVienAnh { ID = Guid.NewGuid(), Ma = TestDatabase.Code("A"), HinhAnh = new byte[] { 1, 2, 3 } };
            TestDatabase.Save(lct, form, image);
            // The same three kinds of link are stored for lct and for a random type ID. The Single
            // checks below then prove that each lookup filters on the type's ID.
            foreach (Guid id in new[] { lct.ID, Guid.NewGuid() })
                TestDatabase.Save(new DM_LoaiChungTuTK { ID = Guid.NewGuid(), IDLoaiChungTu = id, IDTaiKhoan = Guid.NewGuid(), HeSo = -1 },
                    new DM_LoaiChungTuReport { ID = Guid.NewGuid(), IDLoaiChungTu = id, IDReport = Guid.NewGuid() },
                    new DM_LoaiChungTuChiTiet { ID = Guid.NewGuid(), IDLoaiChungTu = id, IDNhomChiTiet = Guid.NewGuid() });

            ActionAccountingPresenter presenter = new ActionAccountingPresenter();
            Assert.Contains(presenter.listForms(), f => f.ID == form.ID);
            // HeSo was stored as -1, so this also checks that a negative factor survives the round
            // trip.
            Assert.Equal(-1, Assert.Single(presenter.lisChungTuTK(lct)).HeSo);
            Assert.Single(presenter.lisChungTuReport(lct));
            Assert.Single(presenter.lisChungTuChitiet(lct));
            Assert.Contains(presenter.GetItem(), i => i.ID == image.ID);
            // SelectItem loads the image by ID and is expected to return the stored bytes
            // unchanged.
            Assert.Equal(new byte[] { 1, 2, 3 }, presenter.SelectItem(image.ID).HinhAnh);
        }

        [Fact]
        public void ReportsAreLinkedToVoucherTypesFromEitherSide()
        {
            // The type is stored directly; the report and its link go through the presenters under
            // test.
            DM_LoaiChungTu lct = Type(null);
            TestDatabase.Save(lct);
            DMS_ChungTuReport report = new DMS_ChungTuReport { ID = Guid.NewGuid(), Ma = TestDatabase.Code("R"), Ten = "So cai", Loai = 1 };
            AttachReportsFormPresenter attach = new AttachReportsFormPresenter();
            attach.SaveAccountReportCT(report);
            DM_LoaiChungTuReport link = new DM_LoaiChungTuReport { ID = Guid.NewGuid(), IDLoaiChungTu = lct.ID, IDReport = report.ID };
            attach.SaveListReportCT(new List<DM_LoaiChungTuReport> { link });
            // The second link uses random type and report IDs that exist in no other table, and it
            // is saved through the other presenter.
            ResgisterVoucherFormPresenter register = new ResgisterVoucherFormPresenter();
            DM_LoaiChungTuReport second = new DM_LoaiChungTuReport { ID = Guid.NewGuid(), IDLoaiChungTu = Guid.NewGuid(), IDReport = Guid.NewGuid() };
            register.SaveListReportCT(new List<DM_LoaiChungTuReport> { second });
            // This stub carries only the second link's report ID; GetReport is expected to find
            // links by report ID alone.
            DMS_ChungTuReport other = new DMS_ChungTuReport { ID = second.IDReport };

            Assert.Contains(register.GetAllReport(), r => r.ID == report.ID);
            Assert.Contains(attach.GetAllReport(), r => r.ID == report.ID);
            Assert.Contains(register.GetTypeVocher(), t => t.ID == lct.ID);
            // Only the ID is filled in the lookup object, so the code returned must come from the
            // stored row.
            Assert.Equal(lct.Ma, attach.GetTypeVoucher(new DM_LoaiChungTu { ID = lct.ID }).Ma);
            Assert.Equal(link.ID, Assert.Single(attach.GetDetailReport(lct)).ID);
            // GetReport takes the report side and returns its links; here the one link points back
            // to lct.
            Assert.Equal(lct.ID, Assert.Single(register.GetReport(report)).IDLoaiChungTu);

            // The renamed report is saved again with the same ID. A new presenter then reads it,
            // to show that the row was updated.
            report.Ten = "So nhat ky";
            register.SaveRow(report);
            Assert.Equal("So nhat ky", new ResgisterVoucherFormPresenter().GetTypeReport(new DMS_ChungTuReport { ID = report.ID }).Ten);
            // Links are deleted by link ID, and the other presenter's link must stay until it is
            // deleted on its own.
            attach.DeleteLCTReport(link.ID);
            Assert.Empty(new AttachReportsFormPresenter().GetDetailReport(lct));
            Assert.Single(new ResgisterVoucherFormPresenter().GetReport(other));
            register.DeleteLCTReport(second.ID);
            Assert.Empty(new ResgisterVoucherFormPresenter().GetReport(other));

            string ma = TestDatabase.Code("L");
            // The option is stored under this fixed ID so that LoadLayoutGrid, which takes no
            // argument here, returns it; the unique Ma then picks this test's row.
            TestDatabase.Save(new DMS_TuyChon { IDTuyChon = Guid.NewGuid(), ID = new Guid("ebb37b68-fd9e-4230-a07e-825f5f315c56"), Ma = ma, GiaTri = "<grid/>" });
            Assert.Equal("<grid/>", Assert.Single(attach.LoadLayoutGrid(), o => o.Ma == ma).GiaTri);
        }

        [Fact]
        public void ReportSettingsListHiddenTypesReportsAndBooks()
        {
            DM_LoaiChungTu hidden = Type(null);
            // Only this type is hidden, so the reports of the other types must not show up in
            // GetChungTuDV_Loai_an.
            hidden.An = true;
            DM_LoaiChungTu shown = Type(null);
            DM_LoaiChungTu under = Type(shown.ID);
            // ofHidden has Nhom set to the hidden type, while ofShown has no Nhom and is tied to
            // the shown type only through a link row.
            DMS_ChungTuReport ofHidden = Report(1, hidden.ID);
            DMS_ChungTuReport ofShown = Report(1, null);
            DM_TaiKhoan account = new DM_TaiKhoan { IDTaiKhoan = Guid.NewGuid(), Ma = TestDatabase.Code("T"), Ten = "Tien mat" };
            DMS_ThuVienAnh image = new DMS_ThuVienAnh { ID = Guid.NewGuid(), Ma = TestDatabase.Code("A") };
            TestDatabase.Save(hidden, shown, under, ofHidden, ofShown, account, image,
                new DM_LoaiChungTuReport { ID = Guid.NewGuid(), IDLoaiChungTu = hidden.ID, IDReport = ofHidden.ID },
                new DM_LoaiChungTuReport { ID = Guid.NewGuid(), IDLoaiChungTu = shown.ID, IDReport = ofShown.ID });

            ChungTuReportPresenter settings = new ChungTuReportPresenter();
            IList<DMS_ChungTuReport> ofHiddenTypes = settings.GetChungTuDV_Loai_an();
            Assert.Contains(ofHiddenTypes, r => r.ID == ofHidden.ID);
            Assert.DoesNotContain(ofHiddenTypes, r => r.ID == ofShown.ID);
            Assert.Contains(settings.GetTaiKhoanAll(), t => t.IDTaiKhoan == account.IDTaiKhoan);
            // added is saved, renamed, and then saved again through a new presenter. The Single
            // check at the later read shows one row with the new name, not two rows.
            DMS_ChungTuReport added = Report(2, null);
            settings.SaveRow(added);
            added.Ten = "Sua";
            new ChungTuReportPresenter().SaveRow(added);

            ConfigurationReportsPresenter config = new ConfigurationReportsPresenter();
            // ofHidden, which has Nhom, is expected in GetAllList and ofShown, which has none, is
            // not. Once added gets Nhom below, it is expected there too.
            IList<DMS_ChungTuReport> books = config.GetAllList();
            Assert.Contains(books, r => r.ID == ofHidden.ID);
            Assert.DoesNotContain(books, r => r.ID == ofShown.ID);
            // GetViewSo is expected to list the root type shown but not under, whose Cha is set.
            Assert.Contains(config.GetViewSo(), t => t.ID == shown.ID);
            Assert.DoesNotContain(config.GetViewSo(), t => t.ID == under.ID);
            Assert.Equal("Sua", Assert.Single(new ResgisterVoucherFormPresenter().GetAllReport(), r => r.ID == added.ID).Ten);
            added.Nhom = shown.ID;
            config.SaveRow(added);
            Assert.Contains(new ConfigurationReportsPresenter().GetAllList(), r => r.ID == added.ID);
            Assert.Contains(config.GetItem(), i => i.ID == image.ID);
            Assert.Equal(image.Ma, config.SelectItem(image.ID).Ma);
        }

        [Fact]
        public void DetailGroupsAreLinkedToAVoucherType()
        {
            DM_LoaiChungTu lct = Type(null);
            // later is built and saved before first, so the order checked below comes from the
            // presenter and not from insertion. first has TrangThai 1 and later has 2.
            DMS_NhomChiTiet later = Group(null, 2);
            DMS_NhomChiTiet first = Group(null, 1);
            // sub has Cha set to first, and GetNhomCha is expected to leave it out while
            // ListDMChiTiet still lists it.
            DMS_NhomChiTiet sub = Group(first.ID, 1);
            TestDatabase.Save(lct, later, first, sub);

            LoaiChungTuChiTietFormPresenter presenter = new LoaiChungTuChiTietFormPresenter();
            Assert.Equal(lct.Ma, presenter.GetTypeVoucher(lct).Ma);
            Assert.Contains(presenter.ListDMChiTiet(), g => g.ID == sub.ID);
            List<Guid> parents = presenter.GetNhomCha().Select(g => g.ID).ToList();
            Assert.DoesNotContain(sub.ID, parents);
            Assert.True(parents.IndexOf(first.ID) >= 0 && parents.IndexOf(first.ID) < parents.IndexOf(later.ID));

            DM_LoaiChungTuChiTiet link = new DM_LoaiChungTuChiTiet { ID = Guid.NewGuid(), IDLoaiChungTu = lct.ID, IDNhomChiTiet = first.ID };
            DM_LoaiChungTu other = Type(null);
            // One call saves links for two types, and each type's read must return only its own
            // link.
            presenter.SaveListReportCT(new List<DM_LoaiChungTuChiTiet> { link, new DM_LoaiChungTuChiTiet { ID = Guid.NewGuid(), IDLoaiChungTu = other.ID, IDNhomChiTiet = later.ID } });
            Assert.Equal(first.ID, Assert.Single(new LoaiChungTuChiTietFormPresenter().GetListCTChiTiet(lct)).IDNhomChiTiet);
            // After the lct link is deleted, the link of the other type has to stay.
            presenter.DeleteLCTReport(link.ID);
            Assert.Empty(new LoaiChungTuChiTietFormPresenter().GetListCTChiTiet(lct));
            Assert.Equal(later.ID, Assert.Single(new LoaiChungTuChiTietFormPresenter().GetListCTChiTiet(other)).IDNhomChiTiet);
        }

        [Fact]
        public void ReportsOfATypeAndItsParentsAreFoundByKind()
        {
            DM_LoaiChungTu parent = Type(null);
            DM_LoaiChungTu child = Type(parent.ID);
            // Two reports of kind 1 and one of kind 2. The child gets a link of each kind and the
            // parent gets a kind-1 link.
            DMS_ChungTuReport ofParent = Report(1, null), ofChild = Report(1, null), otherKind = Report(2, null);
            DM_TaiKhoan account = new DM_TaiKhoan { IDTaiKhoan = Guid.NewGuid(), Ma = TestDatabase.Code("T"), Ten = "Ngan hang" };
            TestDatabase.Save(parent, child, ofParent, ofChild, otherKind, account,
                new DM_LoaiChungTuReport { ID = Guid.NewGuid(), IDLoaiChungTu = parent.ID, IDReport = ofParent.ID },
                new DM_LoaiChungTuReport { ID = Guid.NewGuid(), IDLoaiChungTu = child.ID, IDReport = ofChild.ID },
                new DM_LoaiChungTuReport { ID = Guid.NewGuid(), IDLoaiChungTu = child.ID, IDReport = otherKind.ID });

            ReportMainPresenter presenter = new ReportMainPresenter();
            Assert.Contains(presenter.ListAccount(), t => t.IDTaiKhoan == account.IDTaiKhoan);
            List<DM_LoaiChungTu> types = new ActionAccountingPresenter().GetTypeVocher();
            // The walk starts at the child and follows Cha upward, giving child then parent. The
            // types come from GetTypeVocher so that Cha values match stored rows.
            IList<DM_LoaiChungTu> chain = presenter.RecurseReportBack(types, types.Single(t => t.ID == child.ID), 0);
            Assert.Equal(new[] { child.ID, parent.ID }, chain.Select(t => t.ID));
            // Reports of kind 1 are collected type by type along the chain, so ofChild must come
            // before ofParent.
            Assert.Equal(new[] { ofChild.ID, ofParent.ID }, chain.SelectMany(t => presenter.ListReport(t, 1)).Select(r => r.ID));
            // Asking for kind 2 on the child must return just otherKind and skip the kind-1 report
            // linked to the same type.
            Assert.Equal(otherKind.ID, Assert.Single(presenter.ListReport(child, 2)).ID);
        }

        [Fact]
        public void ReportDefinitionsAreSavedReadAndDeleted()
        {
            string ma = TestDatabase.Code("RP");
            // Line and column ids are unique across reports; both reports number their first line and column 1.
            int n = new Random().Next(1000, 1000000);
            string other = TestDatabase.Code("RP");
            // The other report uses the same line code, column code and STT. The Single checks by
            // ma below therefore prove that those reads filter by report code.
            TestDatabase.Save(new TBS_TCReportChiTieus { ID = Guid.NewGuid(), IDChiTieu = n + 3, MaReport = other, Ma = "01", STT = 1 },
                new TBS_TCReportCols { ID = Guid.NewGuid(), IDCol = n + 2, MaReport = other, Ma = "C1", STT = 1 },
                new TBS_TCReportColValues { IDVL = Guid.NewGuid(), IDCol = n + 2, IDChiTieu = n + 3, GiaTri = "y" });
            DM_TaiKhoan account = new DM_TaiKhoan { IDTaiKhoan = Guid.NewGuid(), Ma = TestDatabase.Code("T"), Ten = "Phai thu" };
            DM_TaiKhoanChiTiet accountLink = new DM_TaiKhoanChiTiet { ID = Guid.NewGuid(), IDTaiKhoan = account.IDTaiKhoan, IDNhomChiTiet = Guid.NewGuid() };
            DMS_NhomChiTiet group = Group(null, 0);
            DM_ChiTiet item = new DM_ChiTiet { ID = Guid.NewGuid(), IDNhom = group.ID, Ma = TestDatabase.Code("K"), Ten = "Khach" };
            TBS_TCReportCols col = new TBS_TCReportCols { ID = Guid.NewGuid(), IDCol = n, MaReport = ma, Ma = "C1", STT = 1 };
            TBS_TCCachTinh method = new TBS_TCCachTinh { ID = Guid.NewGuid(), Ma = TestDatabase.Code("CT"), Ten = "Du no" };
            // The report header with code ma is saved here, with the account, its detail-group
            // link, a group with one item, the column and a calculation method.
            TestDatabase.Save(new DMS_ChungTuReport { ID = Guid.NewGuid(), Ma = ma, Ten = "Bang" }, account, accountLink, group, item, col, method);

            ReportChiTietFormPresenter presenter = new ReportChiTietFormPresenter();
            TBS_TCReportChiTieus line = new TBS_TCReportChiTieus { ID = Guid.NewGuid(), IDChiTieu = n + 1, MaReport = ma, Ma = "01", STT = 1 };
            presenter.SaveTBS_TCReportChiTieu(line);
            TBS_TCReportColValues value = new TBS_TCReportColValues { IDCol = col.IDCol, IDChiTieu = line.IDChiTieu, GiaTri = "x" };
            presenter.SaveTBS_TCReportColValue(value);
            // The definition ties this line and column to an account and a calculation method; its
            // Guid ID is used as IDRow below.
            TBS_TCReportDefinitions definition = new TBS_TCReportDefinitions { ID = Guid.NewGuid(), IDCol = col.IDCol, IDChiTieu = line.IDChiTieu, IDTaiKhoan = account.IDTaiKhoan, IDCachTinh = method.ID };
            presenter.SaveRowTion(definition);
            // Detail values use the column's Guid ID, not its numeric IDCol, together with the
            // definition ID as IDRow.
            presenter.Savelistrow(new List<TBS_NCTColValue> { new TBS_NCTColValue { ID = Guid.NewGuid(), IDRow = definition.ID, IDCol = col.ID, IDNhomChiTiet = group.ID, GiaTri = "g" } });

            ReportChiTietFormPresenter reader = new ReportChiTietFormPresenter();
            Assert.Equal("Bang", reader.GetReportDVMa(ma).Ten);
            Assert.Equal(line.ID, Assert.Single(reader.GetReportChiTieusDVMaReport(ma)).ID);
            Assert.Equal(col.ID, Assert.Single(reader.GetReportReportCol(ma)).ID);
            Assert.Equal("x", reader.ReportChiTieuGroup(n + 1).GiaTri);
            Assert.Equal(col.ID, reader.GetReportReportColDVIDCol(n).ID);
            // Arguments go column, line, report code here. GetallTBS_TCReportDefinitions at the
            // later call takes line first, then column.
            Assert.Equal("x", reader.GetTBS_TCReportColValuedvColRepCT(n, n + 1, ma).GiaTri);
            Assert.Contains(reader.GetallTBS_TCReportColValues(), v => v.IDVL == value.IDVL);
            Assert.Contains(reader.GetallTBS_TCReportDefinitions(), d => d.ID == definition.ID);
            Assert.Equal(method.ID, reader.GetallTBS_TCReportDefinition(definition.ID).IDCachTinh);
            Assert.Equal(definition.ID, Assert.Single(reader.GetallTBS_TCReportDefinitions(n + 1, n, ma)).ID);
            Assert.Contains(reader.GetDaTa(), c => c.ID == method.ID);
            Assert.Contains(reader.GetTaiKhoan(), t => t.IDTaiKhoan == account.IDTaiKhoan);
            Assert.Contains(reader.GetTaiKhoanChiTiet(), l => l.ID == accountLink.ID);
            Assert.Contains(reader.ListFetchAccount(), g => g.ID == group.ID);
            Assert.Equal(group.Ma, reader.GetNhomChiTietDVID(group.ID).Ma);
            Assert.Equal(item.ID, Assert.Single(reader.getDanhMucByIDNhom(group)).ID);

            Assert.Equal("g", Assert.Single(reader.GetDaTaNctColVaLue(definition.ID)).GiaTri);
            // All detail values of the definition are read and passed back for deletion in one
            // call.
            reader.DeleteNCTColValueTC(reader.GetDaTaNctColVaLue(definition.ID));
            // Deleting with a new object that carries only the column and line IDs is expected to
            // leave the stored value. The check after it needs it still there, and only the
            // instance read back on the next call removes it.
            reader.DeLeTeTBS_TCReportColValue(new TBS_TCReportColValues { IDCol = col.IDCol, IDChiTieu = line.IDChiTieu });
            Assert.NotNull(new ReportChiTietFormPresenter().GetTBS_TCReportColValuedvColRepCT(n, n + 1, ma));
            reader.DeLeTeTBS_TCReportColValue(reader.GetTBS_TCReportColValuedvColRepCT(n, n + 1, ma));
            reader.DeleteTBS_TCReportDefinition(reader.GetallTBS_TCReportDefinition(definition.ID));

            // A new presenter confirms that the value, the definition and its detail values are
            // gone.
            ReportChiTietFormPresenter after = new ReportChiTietFormPresenter();
            Assert.Empty(after.GetDaTaNctColVaLue(definition.ID));
            Assert.Null(after.GetTBS_TCReportColValuedvColRepCT(n, n + 1, ma));
            Assert.Empty(after.GetallTBS_TCReportDefinitions(n + 1, n, ma));
        }

        [Fact]
        public void GridLayoutIsSavedAndLoadedAndAVoucherFound()
        {
            Guid layout = Guid.NewGuid();
            GridReportFormPresenter presenter = new GridReportFormPresenter();
            // B (STT 2) is saved before A (STT 1), so the A, B order checked below must come from
            // the loader.
            presenter.SaveLayoutGrid(new List<DMS_TuyChon>
            {
                new DMS_TuyChon { IDTuyChon = Guid.NewGuid(), ID = layout, Ma = "B", GiaTri = "2", STT = 2 },
                new DMS_TuyChon { IDTuyChon = Guid.NewGuid(), ID = layout, Ma = "A", GiaTri = "1", STT = 1 }
            });
            DM_LoaiChungTu lct = Type(null);
            TB_ChungTu voucher = new TB_ChungTu { IDChungTu = Guid.NewGuid(), IDLoaiChungTu = lct.ID, SoChungTu = TestDatabase.Code("PT"), NgayChungTu = DateTime.Today, NgayGhiSo = DateTime.Today };
            TestDatabase.Save(lct, voucher);

            GridReportFormPresenter reader = new GridReportFormPresenter();
            // The layout is loaded by the Guid's string form.
            Assert.Equal(new[] { "A", "B" }, reader.LoadLayoutGrid(layout.ToString()).Select(o => o.Ma));
            TB_ChungTu found = reader.GetChungTu(voucher.IDChungTu);
            Assert.Equal(voucher.SoChungTu, found.SoChungTu);
            // GetLoaiCT is expected to resolve the voucher's IDLoaiChungTu to the stored type.
            Assert.Equal(lct.Ma, reader.GetLoaiCT(found).Ma);
        }

        [Fact]
        public void ClearingAVoucherTypeLeavesNoLinkAndKeepsTheType()
        {
            DM_LoaiChungTu lct = Type(null);
            DM_LoaiChungTu other = Type(null);
            TestDatabase.Save(lct, other);
            // Both types get one row in each of the five linked tables, so each table can show
            // that only lct's rows went away.
            foreach (DM_LoaiChungTu t in new[] { lct, other })
            {
                TestDatabase.Save(new DM_LoaiChungTuTK { ID = Guid.NewGuid(), IDLoaiChungTu = t.ID, IDTaiKhoan = Guid.NewGuid() },
                    new DM_LoaiChungTuReport { ID = Guid.NewGuid(), IDLoaiChungTu = t.ID, IDReport = Guid.NewGuid() },
                    new TB_NghiepVu { ID = Guid.NewGuid(), IDLoaiChungTu = t.ID },
                    new TB_DinhKhoanMau { ID = Guid.NewGuid(), IDLoaiChungTu = t.ID },
                    new DM_LoaiChungTuChiTiet { ID = Guid.NewGuid(), IDLoaiChungTu = t.ID, IDNhomChiTiet = Guid.NewGuid() });
            }

            // DeleteCT is expected to clear lct's linked rows in all five tables while keeping the
            // type row itself.
            new ActionAccountingPresenter().DeleteCT(lct);

            foreach (string entity in new[] { "DM_LoaiChungTuTK", "DM_LoaiChungTuReport", "TB_NghiepVu", "TB_DinhKhoanMau", "DM_LoaiChungTuChiTiet" })
            {
                // The table name comes from the fixed list above and the type ID is bound as the
                // :id parameter. Expected counts are 0 for lct and 1 for other.
                Assert.Equal(0, TestDatabase.Count("select count(*) from " + entity + " where IDLoaiChungTu = :id", lct.ID));
                Assert.Equal(1, TestDatabase.Count("select count(*) from " + entity + " where IDLoaiChungTu = :id", other.ID));
            }
            Assert.Contains(new ActionAccountingPresenter().GetTypeVocher(), t => t.ID == lct.ID);
        }

        [Fact]
        public void TreeWalksFollowChaOverSeveralLevels()
        {
            // Tree: a has children b and b2, b has c, and c has d. They are saved leaf first, so
            // parents are stored after their children.
            DM_LoaiChungTu a = Type(null);
            DM_LoaiChungTu b = Type(a.ID);
            DM_LoaiChungTu b2 = Type(a.ID);
            DM_LoaiChungTu c = Type(b.ID);
            DM_LoaiChungTu d = Type(c.ID);
            TestDatabase.Save(d, c, b2, b, a);

            ActionAccountingPresenter presenter = new ActionAccountingPresenter();
            List<DM_LoaiChungTu> types = presenter.GetTypeVocher();
            Func<Guid, DM_LoaiChungTu> of = id => types.Single(t => t.ID == id);

            // VoucherParent walks down from the start type. The start must come first, and the
            // rest are compared as a set because the order of siblings is not fixed.
            IList<DM_LoaiChungTu> down = presenter.VoucherParent(types, of(a.ID), 0);
            Assert.Equal(a.ID, down[0].ID);
            Assert.Equal(new[] { a.ID, b.ID, b2.ID, c.ID, d.ID }.OrderBy(g => g), down.Select(t => t.ID).OrderBy(g => g));
            // From c the downward walk reaches only c and d; a, b and b2 lie above or beside it.
            Assert.Equal(new[] { c.ID, d.ID }, presenter.VoucherParent(types, of(c.ID), 0).Select(t => t.ID));
            // ChildVoucher walks up through Cha from d to the root, and RecurseReportBack is
            // expected to give the same chain.
            Assert.Equal(new[] { d.ID, c.ID, b.ID, a.ID }, presenter.ChildVoucher(types, of(d.ID), 0).Select(t => t.ID));
            Assert.Equal(new[] { d.ID, c.ID, b.ID, a.ID }, new ReportMainPresenter().RecurseReportBack(types, of(d.ID), 0).Select(t => t.ID));
            // With a null start the walk returns a list that holds only that null.
            Assert.Null(Assert.Single(presenter.ChildVoucher(types, null, 0)));
        }

        /// <summary>
        /// Builds an unsaved type whose unique code is also its name; Cha links it to a parent ID
        /// when one is given.
        /// </summary>
        private static DM_LoaiChungTu Type(Guid? cha)
        {
            string ma = TestDatabase.Code("LCT");
            return new DM_LoaiChungTu { ID = Guid.NewGuid(), Ma = ma, Ten = ma, Cha = cha };
        }

        /// <summary>
        /// Builds an unsaved report of kind loai; nhom fills Nhom, which some lists above filter
        /// on.
        /// </summary>
        private static DMS_ChungTuReport Report(int loai, Guid? nhom)
        {
            return new DMS_ChungTuReport { ID = Guid.NewGuid(), Ma = TestDatabase.Code("R"), Ten = "Bao cao", Loai = loai, Nhom = nhom };
        }

        /// <summary>
        /// Builds an unsaved detail group; cha sets its parent group and trangThai its TrangThai
        /// value.
        /// </summary>
        private static DMS_NhomChiTiet Group(Guid? cha, int trangThai)
        {
            return new DMS_NhomChiTiet { ID = Guid.NewGuid(), Ma = TestDatabase.Code("N"), Ten = "Nhom", Cha = cha, TrangThai = trangThai };
        }
    }
}
