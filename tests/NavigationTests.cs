/*
 * Tests for the navigation tree and the catalogue screens, run through LeftNavPresenter,
 * ListGroupPresenter, ThuVienHinhAnhPresenter, CauHinhDoiTuongPresenter and
 * CauHinhKetChuyenPresenter, with user counts read through UsersListPresenter. Each test saves
 * groups, voucher types, report nodes, images, users or closing settings, either through a
 * presenter or through TestDatabase. It then checks lookups, walks up the trees, and deletes,
 * usually through new presenter instances. Some lookups search by fixed codes such as "NC5" and
 * "TH", so those tests first remove rows with that code through Execute, which runs an HQL
 * statement in its own committed transaction.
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
    public class NavigationTests
    {
        [Fact]
        public void NavigationTreeSavesAndFindsGroups()
        {
            // LoadNhomTheoMaNC5 is expected to return this test's parent, so earlier groups with
            // code "NC5" are removed first.
            Execute("delete from DMS_NhomChiTiet n where n.Ma = 'NC5'");
            DMS_NhomType type = new DMS_NhomType { TypeID = 5, Ma = TestDatabase.Code("T") };
            DMS_NhomChiTiet parent = new DMS_NhomChiTiet { ID = Guid.NewGuid(), Ma = "NC5", DMS_NhomType = type };
            DMS_NhomChiTiet child = new DMS_NhomChiTiet { ID = Guid.NewGuid(), Ma = TestDatabase.Code("N"), Cha = parent.ID, DMS_NhomType = type };
            LeftNavPresenter presenter = new LeftNavPresenter();
            // The type is saved before the groups that refer to it.
            presenter.Savetype(type);
            // The parent and child are saved in one list, with the parent first.
            presenter.SaveRowList(new List<DMS_NhomChiTiet> { parent, child });

            LeftNavPresenter reader = new LeftNavPresenter();
            Assert.Contains(reader.LoadList(), n => n.ID == child.ID && n.DMS_NhomType.ID == type.ID);
            Assert.Equal(parent.ID, reader.LoadNhomTheoMaNC5().ID);
            // The child's Cha leads to the parent; a group with no parent gives null.
            Assert.Equal(parent.ID, reader.LoadChaDVID(child.ID).ID);
            Assert.Null(reader.LoadChaDVID(parent.ID));
            Assert.Equal(child.Ma, reader.LoadDMS_NhomCT(child.ID).Ma);

            DM_TaiKhoan tk = Account(TestDatabase.Code("A"));
            // Links an account to the child so that LoadListAccount and GetTKChiTietDVIdChiTiet
            // have something to find.
            TestDatabase.Save(new DM_TaiKhoanChiTiet { ID = Guid.NewGuid(), IDTaiKhoan = tk.IDTaiKhoan, IDNhomChiTiet = child.ID });
            Assert.Contains(reader.LoadListAccount(), t => t.IDTaiKhoan == tk.IDTaiKhoan);
            Assert.Equal(tk.IDTaiKhoan, Assert.Single(reader.GetTKChiTietDVIdChiTiet(child.ID)).IDTaiKhoan);
            // The account links are removed first; Delete then reports one group deleted.
            reader.DeleteTKCT(child);
            Assert.Equal(1, reader.Delete(child));

            LeftNavPresenter after = new LeftNavPresenter();
            Assert.Empty(after.GetTKChiTietDVIdChiTiet(child.ID));
            Assert.Null(after.LoadDMS_NhomCT(child.ID));
        }

        [Fact]
        public void NavigationTreeWalksVoucherTypesAndReportsBack()
        {
            // GetLoaiChungTuDVMaTongHop is expected to return this test's root, so earlier voucher
            // types with code "TH" are removed first.
            Execute("delete from DM_LoaiChungTu l where l.Ma = 'TH'");
            DM_LoaiChungTu root = new DM_LoaiChungTu { ID = Guid.NewGuid(), Ma = "TH", STT = 1 };
            // A three-level chain of voucher types linked by Cha: root, then mid, then leaf.
            DM_LoaiChungTu mid = new DM_LoaiChungTu { ID = Guid.NewGuid(), Ma = TestDatabase.Code("L"), Cha = root.ID };
            DM_LoaiChungTu leaf = new DM_LoaiChungTu { ID = Guid.NewGuid(), Ma = TestDatabase.Code("L"), Cha = mid.ID };
            LeftNavPresenter presenter = new LeftNavPresenter();
            presenter.SaveRow(root);
            presenter.SaveRow(mid);
            presenter.SaveRow(leaf);
            // An is set on the object, and UpDateHide is expected to store it and return the type
            // with An true.
            leaf.An = true;
            Assert.True(presenter.UpDateHide(leaf).An);
            DMS_ChungTuReport report = new DMS_ChungTuReport { ID = Guid.NewGuid(), Ma = TestDatabase.Code("R"), Nhom = mid.ID };
            // Two reports under mid through Nhom; the hidden one must stay out of LoadReport.
            DMS_ChungTuReport hidden = new DMS_ChungTuReport { ID = Guid.NewGuid(), Ma = TestDatabase.Code("R"), Nhom = mid.ID, An = true };
            presenter.SaveLct(report);
            presenter.SaveLct(hidden);

            LeftNavPresenter reader = new LeftNavPresenter();
            Assert.Contains(reader.LoadVoucher(), l => l.ID == root.ID);
            // LoadVoucher leaves out the hidden leaf, while a lookup by ID still returns it.
            Assert.DoesNotContain(reader.LoadVoucher(), l => l.ID == leaf.ID);
            Assert.True(reader.GetLoaiChungTuDVID(leaf.ID).An);
            Assert.Equal(root.ID, reader.GetLoaiChungTuDVMaTongHop().ID);
            Assert.Equal(mid.Ma, reader.GetLoaiChungTuDVID(mid.ID).Ma);
            // The types come back as leaf then root, not in the order of the IDs passed.
            Assert.Equal(new[] { leaf.ID, root.ID }, reader.GetLoaiChungTuDVCheck(new List<Guid> { root.ID, leaf.ID }).Select(l => l.ID));
            IList<DM_LoaiChungTu> all = reader.GetAllLoaiCT();
            // Starting from leaf, the walk follows Cha through the full list and includes the
            // starting node: leaf, mid, root.
            Assert.Equal(new[] { leaf.ID, mid.ID, root.ID }, reader.RecurseVoucherBack(all, all.Single(l => l.ID == leaf.ID), 0).Select(l => l.ID));

            Assert.Equal(report.Ma, reader.GetChungTuDVID(report.ID).Ma);
            Assert.Contains(reader.LoadReport(), r => r.ID == report.ID);
            Assert.DoesNotContain(reader.LoadReport(), r => r.ID == hidden.ID);
            // Reports become models whose parent (NHOM) is the group they hang under.
            List<DMS_ChungTuReportModel> models = reader.LoadReportChungTu()
                .Select(r => new DMS_ChungTuReportModel { ID = r.ID, NHOM = r.Nhom }).ToList();
            IList<DM_LoaiChungTu> groups = reader.GetLCTbyReport();
            // GetLCTbyReport does not include the root, so the root is added from the full list
            // before the walk.
            Assert.DoesNotContain(groups, l => l.ID == root.ID);
            models.AddRange(groups.Concat(all.Where(l => l.ID == root.ID)).Select(l => new DMS_ChungTuReportModel { ID = l.ID, NHOM = l.Cha }));
            // From the report the walk climbs through mid to root, mixing report and voucher-type
            // models in one list.
            Assert.Equal(new[] { report.ID, mid.ID, root.ID }, reader.RecurseReportBack(models, models.First(m => m.ID == report.ID), 0).Select(m => m.ID));
        }

        [Fact]
        public void NavigationTreeShowsImagesAndSavesCatalogueItems()
        {
            // The image bytes are expected to come back unchanged by ID.
            DMS_ThuVienAnh logo = new DMS_ThuVienAnh { ID = Guid.NewGuid(), Ma = TestDatabase.Code("I"), HinhAnh = new byte[] { 1, 2, 3 } };
            string kind = TestDatabase.Code("K");
            DM_HeThongHinhAnh kindRow = new DM_HeThongHinhAnh { ID = Guid.NewGuid(), Ma = kind };
            // objectRow sits under kindRow through Cha and points at the logo; GetObject finds it
            // by the parent's code.
            DM_HeThongHinhAnh objectRow = new DM_HeThongHinhAnh { ID = Guid.NewGuid(), Ma = TestDatabase.Code("O"), Cha = kindRow.ID, IDThuVienAnh = logo.ID };
            new ThuVienHinhAnhPresenter().SaveAll(new List<DMS_ThuVienAnh> { logo });
            CauHinhDoiTuongPresenter config = new CauHinhDoiTuongPresenter();
            config.SaveRow(kindRow);
            config.SaveRow(objectRow);
            // IDNhom is a fresh ID with no saved group, and SaveDetail is still expected to store
            // the item.
            DM_ChiTiet item = new DM_ChiTiet { IDNhom = Guid.NewGuid(), Ma = TestDatabase.Code("C"), Ten = "Khach" };
            new LeftNavPresenter().SaveDetail(new List<DM_ChiTiet> { item });

            LeftNavPresenter reader = new LeftNavPresenter();
            Assert.Equal(new byte[] { 1, 2, 3 }, reader.GetThuVienAnhDVID(logo.ID).HinhAnh);
            Assert.Contains(reader.GetItem(), a => a.ID == logo.ID);
            Assert.Equal(logo.ID, Assert.Single(reader.GetObject(kind)).IDThuVienAnh);
            Assert.Equal("Khach", reader.ListChiTiet().Single(c => c.Ma == item.Ma).Ten);
        }

        [Fact]
        public void UpdateOnlineStampsTheUserAsOnlineNow()
        {
            string ma = TestDatabase.Code("U");
            // All users are cleared so that NumberOnline counts only these two.
            TestDatabase.Clear("TB_User");
            // Both users were last online in 2000, so neither counts as online at first.
            TestDatabase.Save(new TB_User { IDUser = Guid.NewGuid(), Ma = ma, DateOnline = new DateTime(2000, 1, 1) },
                new TB_User { IDUser = Guid.NewGuid(), Ma = TestDatabase.Code("U"), DateOnline = new DateTime(2000, 1, 1) });
            Assert.Equal(0, new UsersListPresenter(null, null).NumberOnline());
            // Only the user with this code is stamped, which raises the count from 0 to 1.
            new LeftNavPresenter().UpdateOnline(ma);
            Assert.Equal(1, new UsersListPresenter(null, null).NumberOnline());
        }

        [Fact]
        public void VoucherTypeInUseIsNotDeletedAndDeleteCTClearsItsRows()
        {
            // lct is used by a voucher; other is a second type with the same dependent rows, to
            // show that only lct's rows are removed.
            DM_LoaiChungTu lct = new DM_LoaiChungTu { ID = Guid.NewGuid(), Ma = TestDatabase.Code("L") };
            DM_LoaiChungTu other = new DM_LoaiChungTu { ID = Guid.NewGuid(), Ma = TestDatabase.Code("L") };
            TB_ChungTu voucher = new TB_ChungTu { IDChungTu = Guid.NewGuid(), IDLoaiChungTu = lct.ID, NgayChungTu = DateTime.Today, NgayGhiSo = DateTime.Today };
            TestDatabase.Save(lct, other, voucher);
            foreach (DM_LoaiChungTu type in new[] { lct, other })
            {
                TestDatabase.Save(new DM_LoaiChungTuTK { ID = Guid.NewGuid(), IDLoaiChungTu = type.ID },
                    new DM_LoaiChungTuReport { ID = Guid.NewGuid(), IDLoaiChungTu = type.ID },
                    new DM_LoaiChungTuChiTiet { ID = Guid.NewGuid(), IDLoaiChungTu = type.ID },
                    new TB_NghiepVu { ID = Guid.NewGuid(), IDLoaiChungTu = type.ID },
                    new TB_DinhKhoanMau { ID = Guid.NewGuid(), IDLoaiChungTu = type.ID });
            }

            LeftNavPresenter presenter = new LeftNavPresenter();
            // While the voucher refers to lct, DeleteItem returns 0 and the type is still there.
            Assert.Equal(0, presenter.DeleteItem(lct));
            Assert.NotNull(new LeftNavPresenter().GetLoaiChungTuDVID(lct.ID));
            presenter.DeleteCT(lct);
            // Only after the voucher is gone does DeleteItem report one type deleted.
            Execute("delete from TB_ChungTu c where c.IDChungTu = :id", voucher.IDChungTu);
            Assert.Equal(1, presenter.DeleteItem(lct));

            Assert.Null(new LeftNavPresenter().GetLoaiChungTuDVID(lct.ID));
            foreach (string entity in new[] { "DM_LoaiChungTuTK", "DM_LoaiChungTuReport", "DM_LoaiChungTuChiTiet", "TB_NghiepVu", "TB_DinhKhoanMau" })
            {
                // After DeleteCT and DeleteItem, each of the five dependent tables holds no row
                // for lct and still one row for other.
                Assert.Equal(0, TestDatabase.Count("select count(*) from " + entity + " where IDLoaiChungTu = :id", lct.ID));
                Assert.Equal(1, TestDatabase.Count("select count(*) from " + entity + " where IDLoaiChungTu = :id", other.ID));
            }
        }

        [Fact]
        public void DetailGroupsAreListedSavedAndLinkedToAccounts()
        {
            string code = TestDatabase.Code("G");
            // A group type of its own, type 7, that ListGroupKind and ListTypeGroup are expected
            // to return.
            DMS_NhomType type = new DMS_NhomType { ID = Guid.NewGuid(), TypeID = 7, Ma = code };
            TestDatabase.Save(type);
            ListGroupPresenter presenter = new ListGroupPresenter();
            // STT 100000 and 100001 sit above the other groups' values, so LoadSTTMax can expect
            // the child's 100001. The check holds only while no group in the database has a larger
            // STT.
            DMS_NhomChiTiet parent = new DMS_NhomChiTiet { ID = Guid.NewGuid(), Ma = code, DMS_NhomType = type, TrangThai = 1, STT = 100000 };
            presenter.SaveRow(parent);
            DMS_NhomChiTiet child = new DMS_NhomChiTiet { ID = Guid.NewGuid(), Ma = code + "1", Cha = parent.ID, DMS_NhomType = type, STT = 100001 };
            presenter.SaveRowList(new List<DMS_NhomChiTiet> { child });
            // a1's code extends a's code; b has an unrelated code. Only a is linked to the parent.
            DM_TaiKhoan a = Account(code), a1 = Account(code + "1"), b = Account(TestDatabase.Code("B"));
            DM_TaiKhoanChiTiet link = new DM_TaiKhoanChiTiet { IDTaiKhoan = a.IDTaiKhoan, IDNhomChiTiet = parent.ID };
            presenter.SaveListTK(new List<DM_TaiKhoanChiTiet> { link });

            ListGroupPresenter reader = new ListGroupPresenter();
            Assert.Equal(100001, reader.LoadSTTMax());
            Assert.Equal(7, reader.ListGroupKind().Single(n => n.ID == child.ID).DMS_NhomType.TypeID);
            Assert.Contains(reader.ListTypeGroup(), t => t.ID == type.ID);
            Assert.Equal(child.ID, Assert.Single(reader.LoadNhomTheoCha(parent.ID)).ID);
            Assert.Equal(child.ID, Assert.Single(reader.LoadNhomDVCha(parent.ID)).ID);
            // Gives every group except the one whose ID is passed.
            Assert.DoesNotContain(reader.GetNhomCtKacID(parent.ID), n => n.ID == parent.ID);
            Assert.Contains(reader.GetNhomCtKacID(parent.ID), n => n.ID == child.ID);
            // GetNhomCha returns only groups with no parent.
            Assert.All(reader.GetNhomCha(), n => Assert.Null(n.Cha));
            Assert.Contains(reader.GetNhomCha(), n => n.ID == parent.ID);
            Assert.DoesNotContain(reader.GetNhomCha(), n => n.ID == child.ID);
            Assert.Equal(code, reader.GetNhomCTTheoID(parent.ID).Ma);
            Assert.Equal(type.ID, reader.GetNhomCT(parent).DMS_NhomType.ID);

            Assert.Equal(a.IDTaiKhoan, Assert.Single(reader.ListDetailAccount(parent)).IDTaiKhoan);
            Assert.Equal(a.IDTaiKhoan, Assert.Single(reader.GetTaiKhoan(parent)).IDTaiKhoan);
            Assert.Equal(a.IDTaiKhoan, Assert.Single(reader.GetTaiKhoanDVNhomCT(parent)).IDTaiKhoan);
            Assert.Single(reader.GetTKChiTietDVIdChiTiet(parent.ID));
            Assert.Equal(link.ID, reader.GetTaiKhoanCT(parent, a).ID);
            // b has no link to the parent, so null comes back.
            Assert.Null(reader.GetTaiKhoanCT(parent, b));
            // a1 comes back alongside a even though it was not passed and has no Cha; its code
            // extends a's code.
            Assert.Equal(new[] { a.Ma, a1.Ma }, reader.GetTKdbdtaiKhoan(new List<DM_TaiKhoan> { a }).Select(t => t.Ma));
            // The order of accounts fetched by ID is not fixed, so the codes are sorted.
            Assert.Equal(new[] { b.Ma, a.Ma }, reader.GetListTK(new List<Guid> { b.IDTaiKhoan, a.IDTaiKhoan }).Select(t => t.Ma).OrderBy(m => m));
            // Returns accounts that are in neither list passed: a1 is included, while a and b are
            // left out.
            IList<DM_TaiKhoan> notChosen = reader.ListAccount(new List<DM_TaiKhoan> { a }, new List<DM_TaiKhoan> { b });
            Assert.Contains(notChosen, t => t.IDTaiKhoan == a1.IDTaiKhoan);
            Assert.DoesNotContain(notChosen, t => t.IDTaiKhoan == a.IDTaiKhoan || t.IDTaiKhoan == b.IDTaiKhoan);
            Assert.Contains(reader.ListTaiKhoanTatCa(), t => t.IDTaiKhoan == b.IDTaiKhoan);

            // The first call deletes the links passed to it. After a new link to b is saved, the
            // second call removes every link of the group.
            reader.DeleteTKCT(reader.ListDetailAccount(parent));
            Assert.Empty(new ListGroupPresenter().ListDetailAccount(parent));
            presenter.SaveListTK(new List<DM_TaiKhoanChiTiet> { new DM_TaiKhoanChiTiet { IDTaiKhoan = b.IDTaiKhoan, IDNhomChiTiet = parent.ID } });
            reader.DeleteTKCT(parent);
            // Deleting the child reports one group removed; the parent and its now-empty link list
            // are checked after.
            Assert.Equal(1, reader.Delete(child));
            ListGroupPresenter after = new ListGroupPresenter();
            Assert.Empty(after.GetTaiKhoan(parent));
            Assert.Null(after.GetNhomCTTheoID(child.ID));
        }

        [Fact]
        public void DetailGroupLinksVoucherTypesAndFindsThemByCode()
        {
            // The group ID is never saved as a group; the voucher-type links need only the ID.
            Guid group = Guid.NewGuid();
            string code = TestDatabase.Code("V");
            DM_LoaiChungTu shown = new DM_LoaiChungTu { ID = Guid.NewGuid(), Ma = code, STT = 1 };
            // The hidden type has An true and a higher STT than the shown one.
            DM_LoaiChungTu hidden = new DM_LoaiChungTu { ID = Guid.NewGuid(), Ma = code + "H", An = true, STT = 2 };
            TestDatabase.Save(shown, hidden);
            ListGroupPresenter presenter = new ListGroupPresenter();
            presenter.SaveAllChungTuChiTiet(new List<DM_LoaiChungTuChiTiet> { new DM_LoaiChungTuChiTiet { IDLoaiChungTu = shown.ID, IDNhomChiTiet = group } });

            ListGroupPresenter reader = new ListGroupPresenter();
            Assert.Equal(shown.ID, Assert.Single(reader.GetListLoaiChungTuTheoChungTuCT(group)).ID);
            Assert.Contains(reader.GetAllLoaiChungTu(), l => l.ID == hidden.ID);
            Assert.Equal(code, reader.GetLoaiChungTuDVID(shown.ID).Ma);
            // A lookup by ID returns the hidden type too.
            Assert.Single(reader.GetLoaiChungTuDVCheck(new List<Guid> { hidden.ID }));
            List<string> codes = new List<string> { code, code + "H" };
            Assert.Equal(2, reader.GetLoaiChungTuTheoDSMa(codes).Count);
            // With both codes, true gives the type with An false and false gives the hidden one.
            Assert.Equal(shown.ID, reader.GetLoaiChungTuTheoDSMa_isview(codes, true).ID);
            Assert.Equal(hidden.ID, reader.GetLoaiChungTuTheoDSMa_isview(codes, false).ID);
            Assert.Equal(hidden.ID, reader.GetLoaiChungTuTheoMa(code + "H").ID);
            // An unknown code gives null.
            Assert.Null(reader.GetLoaiChungTuTheoMa(code + "X"));

            reader.DeleteChungTuChiTiet(group);
            Assert.Empty(new ListGroupPresenter().GetListLoaiChungTuTheoChungTuCT(group));
        }

        [Fact]
        public void SaveLayoutGridReplacesTheStoredLayout()
        {
            // Both rows share this fixed ID, and a later save with it replaces what was stored
            // before.
            Guid key = new Guid("6d4065c7-f8f7-4248-8c3e-da1d9a12b9ca");
            new ListGroupPresenter().SaveLayoutGrid(new List<DMS_TuyChon>
            {
                new DMS_TuyChon { ID = key, Ma = "Ma", STT = 1 },
                new DMS_TuyChon { ID = key, Ma = "Ten", STT = 2 }
            });
            // The two columns are expected back as Ma then Ten by STT.
            Assert.Equal(new[] { "Ma", "Ten" }, new ListGroupPresenter().LoadLayoutGrid().OrderBy(t => t.STT).Select(t => t.Ma));

            new ListGroupPresenter().SaveLayoutGrid(new List<DMS_TuyChon> { new DMS_TuyChon { ID = key, Ma = "STT", STT = 1 } });
            // After the second save only the single STT column remains.
            Assert.Equal("STT", Assert.Single(new ListGroupPresenter().LoadLayoutGrid()).Ma);
        }

        [Fact]
        public void ImageSystemIsListedAndSaved()
        {
            DMS_ThuVienAnh image = new DMS_ThuVienAnh { ID = Guid.NewGuid(), Ma = TestDatabase.Code("I"), Ten = "Logo" };
            // The image is saved before the row that points at it by IDThuVienAnh.
            new ThuVienHinhAnhPresenter().SaveAll(new List<DMS_ThuVienAnh> { image });
            DM_HeThongHinhAnh row = new DM_HeThongHinhAnh { ID = Guid.NewGuid(), Ma = TestDatabase.Code("H"), IDThuVienAnh = image.ID };
            new CauHinhDoiTuongPresenter().SaveRow(row);

            CauHinhDoiTuongPresenter reader = new CauHinhDoiTuongPresenter();
            // GetAllList returns the row with its image ID, and SelectItem finds the image's name
            // by ID.
            Assert.Equal(image.ID, reader.GetAllList().Single(h => h.ID == row.ID).IDThuVienAnh);
            Assert.Contains(reader.GetItem(), a => a.ID == image.ID);
            Assert.Equal("Logo", reader.SelectItem(image.ID).Ten);
        }

        [Fact]
        public void ImageLibraryIsSavedListedAndDeleted()
        {
            DMS_ThuVienAnh kept = new DMS_ThuVienAnh { ID = Guid.NewGuid(), Ma = TestDatabase.Code("I") };
            DMS_ThuVienAnh dropped = new DMS_ThuVienAnh { ID = Guid.NewGuid(), Ma = TestDatabase.Code("I") };
            DM_HeThongHinhAnh kind = new DM_HeThongHinhAnh { ID = Guid.NewGuid(), Ma = TestDatabase.Code("K") };
            DM_HeThongHinhAnh item = new DM_HeThongHinhAnh { ID = Guid.NewGuid(), Ma = TestDatabase.Code("O"), Cha = kind.ID };
            DM_LoaiChungTu lct = new DM_LoaiChungTu { ID = Guid.NewGuid(), Ma = TestDatabase.Code("L") };
            TestDatabase.Save(kind, item, lct);
            ThuVienHinhAnhPresenter presenter = new ThuVienHinhAnhPresenter();
            presenter.SaveAll(new List<DMS_ThuVienAnh> { kept, dropped });
            // Only the dropped image is deleted; the kept one must remain in every listing.
            presenter.DeleteById(dropped.ID);

            ThuVienHinhAnhPresenter reader = new ThuVienHinhAnhPresenter();
            Assert.Contains(reader.GetAll(), a => a.ID == kept.ID);
            Assert.DoesNotContain(reader.GetThuVienAnh(), a => a.ID == dropped.ID);
            Assert.Contains(reader.GetThuVienAnh(), a => a.ID == kept.ID);
            Assert.Contains(reader.GetAllImage(), a => a.ID == kept.ID);
            // The item is found under its parent through Cha, and the parent is found by its code.
            Assert.Equal(item.ID, Assert.Single(reader.GetHeThongTheoCha(kind.ID)).ID);
            Assert.Equal(kind.ID, reader.GetHeThongTheoMa(kind.Ma).ID);
            Assert.Equal(lct.Ma, reader.GetLoaiChungTuDVID(lct.ID).Ma);
        }

        [Fact]
        public void ClosingTransferSettingsAreListedSavedAndDeleted()
        {
            DMS_NhomChiTiet group = new DMS_NhomChiTiet { ID = Guid.NewGuid(), Ma = TestDatabase.Code("G") };
            TestDatabase.Save(group);
            // A closing setting between the two accounts for the group, saved through the
            // presenter.
            TB_CauHinhKetChuyen item = new TB_CauHinhKetChuyen { TaiKhoanNo = "911", TaiKhoanCo = "511", IDNhomChiTiet = group.ID };
            CauHinhKetChuyenPresenter presenter = new CauHinhKetChuyenPresenter();
            // SaveRow returns a list that is expected to include the saved setting with its credit
            // account.
            Assert.Contains(presenter.SaveRow(item), k => k.IDKetChuyen == item.IDKetChuyen && k.TaiKhoanCo == "511");
            Assert.Contains(presenter.GetListNhom(), n => n.ID == group.ID);

            CauHinhKetChuyenPresenter reader = new CauHinhKetChuyenPresenter();
            Assert.Equal("911", reader.GetAllKetChuyen().Single(k => k.IDKetChuyen == item.IDKetChuyen).TaiKhoanNo);
            // After DeleteItem, a new presenter no longer lists the setting.
            reader.DeleteItem(item);
            Assert.DoesNotContain(new CauHinhKetChuyenPresenter().GetAllKetChuyen(), k => k.IDKetChuyen == item.IDKetChuyen);
        }

        /// <summary>
        /// Saves an account with only an ID and a code and returns it.
        /// </summary>
        private static DM_TaiKhoan Account(string ma)
        {
            DM_TaiKhoan tk = new DM_TaiKhoan { IDTaiKhoan = Guid.NewGuid(), Ma = ma };
            TestDatabase.Save(tk);
            return tk;
        }

        /// <summary>
        /// Runs one HQL statement in its own session and transaction and commits it.
        /// </summary>
        private static void Execute(string hql, object id = null)
        {
            using (var session = SupportMethod.OpenISession())
            using (var trans = session.BeginTransaction())
            {
                var query = session.CreateQuery(hql);
                // :id is bound only when a value is given; a statement without :id is run as it
                // is.
                if (id != null)
                {
                    query.SetParameter("id", id);
                }
                query.ExecuteUpdate();
                trans.Commit();
            }
        }
    }
}
