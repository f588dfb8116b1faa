/*
 * Runs the catalogue presenters against the test database through TestDatabase. Each test builds
 * its own group with a unique code, so rows from other tests never fall into its group-scoped
 * reads. Items are built by the generic Item helper and then saved either directly or through a
 * presenter. Each test then reads them back through a fresh presenter instance. Tests that read
 * trees or MaAo values call UpdateMaAoDanhMuc after all saves and before those reads.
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
    public class CatalogueTests
    {
        /// <summary>
        /// Saves a small tree out of order and checks that every read returns it in tree order. A
        /// (STT 1) comes first, then its children A1 (STT 1) and A2 (STT 2), then root B (STT 2).
        /// </summary>
        [Fact]
        public void CatalogueItemsAreKeptAsATreeWithinTheirGroup()
        {
            DMS_NhomChiTiet nhom = Group();
            DM_ChiTiet a = Item<DM_ChiTiet>(nhom, "A", null, 1), b = Item<DM_ChiTiet>(nhom, "B", null, 2);
            // A2 is created before A1 but has the higher STT, so the expected order A1, A2 can
            // only come from STT and not from creation order.
            DM_ChiTiet a2 = Item<DM_ChiTiet>(nhom, "A2", a.ID, 2), a1 = Item<DM_ChiTiet>(nhom, "A1", a.ID, 1);
            ListDanhMucFormPresenter p = new ListDanhMucFormPresenter();
            // The children are saved before their parent A, so saving a child does not require its
            // parent to be stored first.
            foreach (DM_ChiTiet c in new[] { b, a2, a, a1 })
                p.SaveRow(c);
            // Runs once after all four saves, so it sees the complete tree.
            p.UpdateMaAoDanhMuc();

            // A separate instance does the reads, so the results come from stored rows and not
            // from the instance that saved them.
            ListDanhMucFormPresenter r = new ListDanhMucFormPresenter();
            Assert.Equal(new[] { a.ID, a1.ID, a2.ID, b.ID }, r.GetDanhMucByIDNhom(nhom).Select(c => c.ID));
            DM_ChiTiet loadedA = r.GetChiTiet(a.ID);
            Assert.Equal("A", loadedA.Ma);
            // The tree of A holds A and its two children but not sibling B.
            Assert.Equal(new[] { a.ID, a1.ID, a2.ID }, r.GetDMCayThuMuc(loadedA, nhom).Select(c => c.ID));
            // Looking up by A's own MaAo returns just A itself.
            Assert.Equal(a.ID, Assert.Single(r.GetDMChitietDVMaAo(loadedA)).ID);
            Assert.Equal(a.ID, Assert.Single(r.GetDanhMucByID(a)).ID);
            Assert.Equal(a.ID, r.GetDanhMucDuaVaoID(a.ID).ID);
            Assert.Null(r.GetDanhMucDuaVaoID(Guid.NewGuid()));
            Assert.Equal("B", r.getDanhMucTheoID(b.ID).Ma);
            Assert.Null(r.getDanhMucTheoID(Guid.NewGuid()));
            // Both child lookups list only A's direct children, ordered by STT.
            Assert.Equal(new[] { a1.ID, a2.ID }, r.getDanhMucByMaCha(a.ID, nhom).Select(c => c.ID));
            Assert.Equal(new[] { a1.ID, a2.ID }, r.getNoDeDMChiTietByID(a.ID).Select(c => c.ID));
            // Only the roots of the group are returned: A and B, not A1 or A2.
            Assert.Equal(new[] { a.ID, b.ID }, r.getNoDeDMChiTiet(nhom.ID).Select(c => c.ID));
            Assert.Equal(a.ID, r.GetDMCTByid_MaCha(a1).ID);
            Assert.Null(r.GetDMCTByid_MaCha(a));

            // The absence of B is checked through a new instance, so the delete must have reached
            // storage.
            r.DeleteDanhMuc(b);
            Assert.DoesNotContain(new ListDanhMucFormPresenter().GetDanhMucByIDNhom(nhom), c => c.ID == b.ID);
        }

        /// <summary>
        /// Saves one item of each of the five kinds, each with one field only that kind carries. It
        /// then checks that each field survives the round trip. Each kind list holds only its own
        /// item, while the base group list spans all kinds and counts 5.
        /// </summary>
        [Fact]
        public void EachKindIsSavedFoundListedAndDeleted()
        {
            DMS_NhomChiTiet nhom = Group();
            ListDanhMucFormPresenter p = new ListDanhMucFormPresenter();
            DM_ChiTietCongNo cn = Item<DM_ChiTietCongNo>(nhom, "CN", null, 1);
            cn.DiaChi = "Ha Noi";
            DM_ChiTietVatTu vt = Item<DM_ChiTietVatTu>(nhom, "VT", null, 2);
            vt.DVT = "kg";
            DM_ChiTietTaiSan ts = Item<DM_ChiTietTaiSan>(nhom, "TS", null, 3);
            ts.NguyenGia = 1000m;
            ts.NgaySuDung = new DateTime(2020, 1, 1);
            DM_ChiTietHopDong hd = Item<DM_ChiTietHopDong>(nhom, "HD", null, 4);
            hd.SoHopDong = "HD01";
            hd.NgayKy = new DateTime(2020, 2, 1);
            DM_ChiTietLai lai = Item<DM_ChiTietLai>(nhom, "L", null, 5);
            lai.LaiSuat = 1.5m;
            p.SaveRowChiTietCongNo(cn);
            p.SaveRowChiTietVatTu(vt);
            p.SaveRowChiTietTaiSan(ts);
            p.SaveRowChiTietHopDong(hd);
            p.SaveRowChiTietLai(lai);
            // Called after all five kind saves, so the MaAo reads below see every item.
            p.UpdateMaAoDanhMuc();

            ListDanhMucFormPresenter r = new ListDanhMucFormPresenter();
            Assert.Equal("Ha Noi", Assert.Single(r.getDMChiTietCongNo(nhom)).DiaChi);
            Assert.Equal("kg", Assert.Single(r.getDMChiTietVatTu(nhom)).DVT);
            Assert.Equal(1000m, Assert.Single(r.getDMChiTietTaiSan(nhom)).NguyenGia);
            Assert.Equal("HD01", Assert.Single(r.getDMChiTietHopDong(nhom)).SoHopDong);
            Assert.Equal(1.5m, Assert.Single(r.getDMChiTietLai(nhom)).LaiSuat);
            Assert.Equal(5, r.GetDanhMucByIDNhom(nhom).Count);

            Assert.Equal("VT", r.getDMChiTietVatTuByID(vt).Ma);
            Assert.Equal("TS", r.getDMChiTietTaiSanByID(ts).Ma);
            Assert.Equal("HD", r.getDMChiTietHopDongByID(hd).Ma);
            Assert.Equal("L", r.getDMChiTietLaiByID(lai).Ma);
            Assert.Equal(cn.ID, r.getDMChiTietCongNoByID(cn).ID);

            // The ByKacId reads leave out the item whose ID is passed. Passing cn.ID to the debtor
            // list, or vt.ID to the material list, leaves nothing. Passing vt.ID to the other
            // kinds leaves their single item in place.
            Assert.Empty(r.GetDMCTCongNoByKacId(cn.ID, nhom));
            Assert.Empty(r.GetDMCTVatTuByKacId(vt.ID, nhom));
            Assert.Single(r.GetDMCTTaiSanByKacId(vt.ID, nhom));
            Assert.Single(r.GetDMCTHopDongByKacId(vt.ID, nhom));
            Assert.Single(r.GetDMCTLaiByKacId(vt.ID, nhom));

            // GetChiTiet returns a value with a MaAo here because UpdateMaAoDanhMuc ran after the
            // saves.
            string maAo = r.GetChiTiet(hd.ID).MaAo;
            Assert.Equal(hd.ID, Assert.Single(r.GetDMCayThuMucHopDong(maAo, nhom)).ID);
            // The contract item's MaAo gives no Lai rows, because that branch holds only the
            // contract item.
            Assert.Empty(r.GetDMCayThuMucLai(maAo, nhom));
            Assert.Equal(cn.ID, Assert.Single(r.GetDMCayThuMucCongNo(r.GetChiTiet(cn.ID).MaAo, nhom)).ID);
            Assert.Single(r.GetDMCayThuMucVatTu(r.GetChiTiet(vt.ID).MaAo, nhom));
            Assert.Single(r.GetDMCayThuMucTaiSan(r.GetChiTiet(ts.ID).MaAo, nhom));
            // The cast succeeds only because GetChiTiet hands back the stored subclass, not a
            // plain DM_ChiTiet.
            Assert.Single(r.GetDMChitiethopdongDVMaAo((DM_ChiTietHopDong)r.GetChiTiet(hd.ID)));
            Assert.Single(r.GetDMChitietcongnoDVMaAo((DM_ChiTietCongNo)r.GetChiTiet(cn.ID)));
            Assert.Single(r.GetDMChitietvattuDVMaAo((DM_ChiTietVatTu)r.GetChiTiet(vt.ID)));
            Assert.Single(r.GetDMChitiettaisanDVMaAo((DM_ChiTietTaiSan)r.GetChiTiet(ts.ID)));
            Assert.Single(r.GetDMChitietlaiDVMaAo((DM_ChiTietLai)r.GetChiTiet(lai.ID)));

            // Deletes go through yet another instance, and the final check uses a fresh one. The
            // empty group shows that every kind-specific delete also removes the base item row.
            ListDanhMucFormPresenter d = new ListDanhMucFormPresenter();
            d.DeleteDMChiTietCongNo(cn);
            d.DeleteDMChiTietVatTu(vt);
            d.DeleteDMChiTietTaiSan(ts);
            d.DeleteDMChiTietHopDong(hd);
            d.DeleteChiTietLai(lai);
            Assert.Empty(new ListDanhMucFormPresenter().GetDanhMucByIDNhom(nhom));
        }

        /// <summary>
        /// Saves an ID first as a plain item and then as a debtor. It expects the debtor-only field
        /// to be readable afterwards, so the second save must turn the existing plain row into the
        /// kind row.
        /// </summary>
        [Fact]
        public void AnItemSavedPlainAndThenAsItsKindIsStoredAsItsKind()
        {
            DMS_NhomChiTiet nhom = Group();
            DM_ChiTietCongNo cn = Item<DM_ChiTietCongNo>(nhom, "KH05", null, 1);
            cn.DiaChi = "Da Nang";
            ListDanhMucFormPresenter p = new ListDanhMucFormPresenter();
            // This plain object shares the debtor's ID but carries no DiaChi.
            p.SaveRow(new DM_ChiTiet { ID = cn.ID, IDNhom = nhom.ID, Ma = "KH05" });
            p.SaveRowChiTietCongNo(cn);

            Assert.Equal("Da Nang", new ListDanhMucFormPresenter().getDMChiTietCongNoByIDChiTiet(cn.ID).DiaChi);
        }

        /// <summary>
        /// After a debtor is imported, a plain import with the same ID changes the base name that
        /// the debtor read returns. A second debtor import then changes DiaChi. A plain delete
        /// carrying only ID and group removes the item completely.
        /// </summary>
        [Fact]
        public void ASecondImportUpdatesTheStoredKindAndAPlainDeleteRemovesIt()
        {
            DMS_NhomChiTiet nhom = Group();
            DM_ChiTietCongNo cn = Item<DM_ChiTietCongNo>(nhom, "CN", null, 1);
            new InportDanhMucFormPresenter().SaveRowListCN(new List<DM_ChiTietCongNo> { cn });

            InportDanhMucFormPresenter p = new InportDanhMucFormPresenter();
            // Only Ten changes here; Ma and IDNhom repeat the stored values.
            p.SavelistDMCT(new List<DM_ChiTiet> { new DM_ChiTiet { ID = cn.ID, IDNhom = nhom.ID, Ma = "CN", Ten = "Moi" } });
            Assert.Equal("Moi", new ListDanhMucFormPresenter().getDMChiTietCongNoByIDChiTiet(cn.ID).Ten);
            p.SaveRowListCN(new List<DM_ChiTietCongNo> { new DM_ChiTietCongNo { ID = cn.ID, IDNhom = nhom.ID, Ma = "CN", Ten = "Moi", DiaChi = "Hue" } });
            Assert.Equal("Hue", new ListDanhMucFormPresenter().getDMChiTietCongNoByIDChiTiet(cn.ID).DiaChi);

            // The object passed carries just ID and IDNhom, so the delete relies on the ID alone
            // to find the kind row.
            new ListDanhMucFormPresenter().DeleteDanhMuc(new DM_ChiTiet { ID = cn.ID, IDNhom = nhom.ID });
            Assert.Empty(new ListDanhMucFormPresenter().GetDanhMucByIDNhom(nhom));
        }

        /// <summary>
        /// SaveSession changes a debtor already stored but does not insert a new one. The known
        /// debtor ends with DiaChi "Hue", while the unsaved one still reads as null afterwards.
        /// </summary>
        [Fact]
        public void SaveSessionUpdatesOnlyADebtorThatExists()
        {
            DMS_NhomChiTiet nhom = Group();
            DM_ChiTietCongNo cn = Item<DM_ChiTietCongNo>(nhom, "CN", null, 1);
            new ListDanhMucFormPresenter().SaveRowChiTietCongNo(cn);

            ListDanhMucFormPresenter p = new ListDanhMucFormPresenter();
            // The same instance p reads the debtor before SaveSession is called on it.
            Assert.Equal(cn.ID, p.getDMChiTietCongNoByIDChiTiet(cn.ID).ID);
            cn.DiaChi = "Hue";
            p.SaveSession(cn);
            DM_ChiTietCongNo moi = Item<DM_ChiTietCongNo>(nhom, "NEW", null, 2);
            p.SaveSession(moi);

            ListDanhMucFormPresenter r = new ListDanhMucFormPresenter();
            Assert.Equal("Hue", r.getDMChiTietCongNoByIDChiTiet(cn.ID).DiaChi);
            Assert.Null(r.getDMChiTietCongNoByIDChiTiet(moi.ID));
        }

        /// <summary>
        /// Seeds one row for each lookup the catalogue form uses, and links an account to the
        /// group. It then checks each lookup and the grid layout round trip.
        /// </summary>
        [Fact]
        public void CatalogueFormLoadsItsLookupsAndLayout()
        {
            DMS_NhomChiTiet nhom = Group();
            DM_TaiKhoan tk = Account();
            // The account link is what makes the group appear in ListFetchAccount below.
            TestDatabase.Save(new DM_TaiKhoanChiTiet { ID = Guid.NewGuid(), IDTaiKhoan = tk.IDTaiKhoan, IDNhomChiTiet = nhom.ID });
            DMS_TinhGia tg = new DMS_TinhGia { ID = Guid.NewGuid(), Ma = TestDatabase.Code("TG") };
            DMS_KhauHao kh = new DMS_KhauHao { ID = Guid.NewGuid(), Ma = TestDatabase.Code("KH") };
            DM_DVT dvt = new DM_DVT { ID = Guid.NewGuid(), Ma = TestDatabase.Code("U") };
            DM_ChiTiet ct = Item<DM_ChiTiet>(nhom, "X", null, 1), unused = Item<DM_ChiTiet>(nhom, "Y", null, 2);
            // Only ct is referenced by a TB_ChiTiet row, so the lookup for ct finds it and the
            // lookup for unused gives null.
            TB_ChiTiet use = new TB_ChiTiet { IDChiTiet = Guid.NewGuid(), DM_ChiTiet = ct };
            // TestDatabase.Save takes several entities of different types in one call.
            TestDatabase.Save(tg, kh, dvt, ct, unused, use);
            Guid layout = Guid.NewGuid();
            ListDanhMucFormPresenter p = new ListDanhMucFormPresenter();
            // The two layout options are saved with W (STT 2) before V (STT 1). Loading returns
            // them as V, W, so the layout load orders by STT.
            p.SaveLayoutGrid(new List<DMS_TuyChon>
            {
                new DMS_TuyChon { IDTuyChon = Guid.NewGuid(), ID = layout, Ma = "W", GiaTri = "200", STT = 2 },
                new DMS_TuyChon { IDTuyChon = Guid.NewGuid(), ID = layout, Ma = "V", GiaTri = "1", STT = 1 },
            });

            ListDanhMucFormPresenter r = new ListDanhMucFormPresenter();
            Assert.Equal(new[] { "V", "W" }, r.LoadLayoutGrid(layout).Select(o => o.Ma));
            Assert.Contains(r.GetTinhGia(), t => t.ID == tg.ID);
            Assert.Contains(r.GetListKhauHao(), t => t.ID == kh.ID);
            Assert.Contains(r.GetAllDVT(), t => t.ID == dvt.ID);
            Assert.Contains(r.ListFetchAccount(), n => n.ID == nhom.ID);
            Assert.Equal(nhom.ID, r.GetNhomCT(nhom).ID);
            // A group that was never saved gives null.
            Assert.Null(r.GetNhomCT(new DMS_NhomChiTiet { ID = Guid.NewGuid() }));
            Assert.Equal(use.IDChiTiet, r.GetTB_ChiTietTheoIDDanhMuc(ct.ID).IDChiTiet);
            Assert.Null(r.GetTB_ChiTietTheoIDDanhMuc(unused.ID));
        }

        /// <summary>
        /// Runs every import method of the import presenter. It then reads everything back through
        /// a new instance, including the concrete subclass of each kind item.
        /// </summary>
        [Fact]
        public void ImportSavesEveryCatalogueAndReadsItBack()
        {
            DMS_NhomChiTiet nhom = Group();
            DM_TaiKhoan linked = Account();
            TestDatabase.Save(new DM_TaiKhoanChiTiet { ID = Guid.NewGuid(), IDTaiKhoan = linked.IDTaiKhoan, IDNhomChiTiet = nhom.ID });
            InportDanhMucFormPresenter p = new InportDanhMucFormPresenter();
            Assert.Equal(nhom.Ma, p.LoadDMS_NhomType(nhom.ID).Ma);
            Assert.Contains(p.ListFetchAccount(), n => n.ID == nhom.ID);

            DM_ChiTietCongNo cn = Item<DM_ChiTietCongNo>(nhom, "CN", null, 2);
            cn.DiaChi = "Hue";
            DM_ChiTietVatTu vt = Item<DM_ChiTietVatTu>(nhom, "VT", null, 3);
            DM_ChiTietTaiSan ts = Item<DM_ChiTietTaiSan>(nhom, "TS", null, 4);
            ts.NgaySuDung = new DateTime(2021, 1, 1);
            DM_ChiTietHopDong hd = Item<DM_ChiTietHopDong>(nhom, "HD", null, 5);
            hd.NgayKy = new DateTime(2021, 1, 1);
            DM_ChiTietLai lai = Item<DM_ChiTietLai>(nhom, "L", null, 6);
            // The import stores every item first, then the rows of their kinds under the same IDs.
            p.SavelistDMCT(new DM_ChiTiet[] { cn, vt, ts, hd, lai }.Select(k => new DM_ChiTiet { ID = k.ID, IDNhom = nhom.ID, Ma = k.Ma })
                .Prepend(Item<DM_ChiTiet>(nhom, "I1", null, 1)).ToList());
            p.SaveRowListCN(new List<DM_ChiTietCongNo> { cn });
            p.SaveListChiTietVatTu(new List<DM_ChiTietVatTu> { vt });
            p.SaveListChiTietTaiSan(new List<DM_ChiTietTaiSan> { ts });
            p.SaveListChiTietHopDong(new List<DM_ChiTietHopDong> { hd });
            p.SaveListChiTietLai(new List<DM_ChiTietLai> { lai });
            DM_TaiKhoan one = new DM_TaiKhoan { Ma = TestDatabase.Code("T"), Ten = "Mot" };
            // The account is built without an IDTaiKhoan. The returned object must carry a
            // non-empty one, so saveRow assigns it.
            Assert.NotEqual(Guid.Empty, p.saveRow(one).IDTaiKhoan);
            DM_TaiKhoan two = new DM_TaiKhoan { IDTaiKhoan = Guid.NewGuid(), Ma = TestDatabase.Code("T") };
            p.savelistRow(new List<DM_TaiKhoan> { two });
            DM_DVT dvt = new DM_DVT { ID = Guid.NewGuid(), Ma = TestDatabase.Code("U") };
            p.SaveListDVT(new List<DM_DVT> { dvt });

            InportDanhMucFormPresenter r = new InportDanhMucFormPresenter();
            IList<DM_ChiTiet> all = r.getDanhMucChiTiet();
            // The count of 6 is I1 plus the five kind items, so the later kind saves replaced the
            // plain copies rather than adding rows.
            Assert.Equal(6, all.Count(c => c.IDNhom == nhom.ID));
            // Each kind item comes back as its own subclass. The debtor also keeps the DiaChi that
            // only its kind save supplied.
            Assert.Equal("Hue", Assert.IsType<DM_ChiTietCongNo>(all.Single(c => c.ID == cn.ID)).DiaChi);
            Assert.IsType<DM_ChiTietVatTu>(all.Single(c => c.ID == vt.ID));
            Assert.IsType<DM_ChiTietTaiSan>(all.Single(c => c.ID == ts.ID));
            Assert.IsType<DM_ChiTietHopDong>(all.Single(c => c.ID == hd.ID));
            Assert.IsType<DM_ChiTietLai>(all.Single(c => c.ID == lai.ID));
            Assert.Contains(r.GetAccountList(), t => t.Ma == one.Ma && t.Ten == "Mot");
            Assert.Contains(r.GetAccountList(), t => t.IDTaiKhoan == two.IDTaiKhoan);
            Assert.Contains(r.GetAllDVT(), d => d.ID == dvt.ID);
        }

        /// <summary>
        /// A second group holds an item with the same code "A". The list for the first group shows
        /// only its own two items, in STT order.
        /// </summary>
        [Fact]
        public void ItemListShowsTheItemsOfAGroup()
        {
            DMS_NhomChiTiet nhom = Group(), khac = Group();
            DM_ChiTiet a = Item<DM_ChiTiet>(nhom, "A", null, 1), b = Item<DM_ChiTiet>(nhom, "B", null, 2);
            foreach (DM_ChiTiet c in new[] { a, b, Item<DM_ChiTiet>(khac, "A", null, 1) })
                TestDatabase.Save(c);
            Assert.Equal(new[] { a.ID, b.ID }, new ListItemPresenter().ListNghiepVu(nhom).Select(c => c.ID));
        }

        /// <summary>
        /// Checks the tax form's lookups: the unit of a material item, groups by code list or by
        /// linked account, items of a group, and extra rows by flag.
        /// </summary>
        [Fact]
        public void TaxFormLooksUpUnitsGroupsItemsAndTaxLines()
        {
            DMS_NhomChiTiet nhom = Group(), khac = Group();
            DM_TaiKhoan tk = Account();
            TestDatabase.Save(new DM_TaiKhoanChiTiet { ID = Guid.NewGuid(), IDTaiKhoan = tk.IDTaiKhoan, IDNhomChiTiet = nhom.ID });
            DM_ChiTietVatTu vt = Item<DM_ChiTietVatTu>(nhom, "VT", null, 1);
            vt.DVT = "hop";
            string flag = TestDatabase.Code("F");
            TB_ExtRow vao = new TB_ExtRow { IDExtRow = Guid.NewGuid(), Flag = flag, SoHoaDon = "1", NgayHoaDon = DateTime.Today, NgayGhiSo = DateTime.Today };
            TB_ExtRow ra = new TB_ExtRow { IDExtRow = Guid.NewGuid(), Flag = flag + "R", SoHoaDon = "2", NgayHoaDon = DateTime.Today, NgayGhiSo = DateTime.Today };
            foreach (object o in new object[] { vt, vao, ra })
                TestDatabase.Save(o);

            TaxDetailsFormPresenter p = new TaxDetailsFormPresenter();
            Assert.Equal("hop", p.DVT(vt.ID));
            Assert.Equal(nhom.ID, Assert.Single(p.ListDetailAccount(nhom.Ma)).ID);
            // A comma-separated list of two group codes returns both groups.
            Assert.Equal(2, p.ListDetailAccount(nhom.Ma + "," + khac.Ma).Count);
            Assert.Equal(vt.ID, Assert.Single(p.ListDetailObject(nhom.ID)).ID);
            Assert.Contains(p.ListDetail(), c => c.ID == vt.ID);
            Assert.Equal(vao.IDExtRow, Assert.Single(p.ListExt(flag)).IDExtRow);
            // The group is found through the DM_TaiKhoanChiTiet row that links it to the account.
            Assert.Equal(nhom.ID, Assert.Single(p.ListGroupByAccount(tk)).ID);
            Assert.Equal(khac.Ma, p.GetNhomChiTiet(khac.ID).Ma);
        }

        /// <summary>
        /// The code check takes a code, a group and the ID of the item being edited. It counts
        /// other items with that code in that group and that kind.
        /// </summary>
        [Fact]
        public void CodeCheckLeavesOutTheEditedItem()
        {
            DMS_NhomChiTiet nhom = Group(), khac = Group();
            DM_ChiTiet ct = Item<DM_ChiTiet>(nhom, "A", null, 1);
            DM_ChiTietLai lai = Item<DM_ChiTietLai>(nhom, "L", null, 2);
            TestDatabase.Save(ct);
            TestDatabase.Save(lai);
            ListDanhMucFormPresenter p = new ListDanhMucFormPresenter();

            // Passing the item's own ID leaves it out, so the result is empty. Any other ID finds
            // it once.
            Assert.Empty(p.getDanhMucByMa("A", nhom.ID, ct.ID));
            Assert.Single(p.getDanhMucByMa("A", nhom.ID, Guid.NewGuid()));
            // The same code in another group does not count.
            Assert.Empty(p.getDanhMucByMa("A", khac.ID, Guid.NewGuid()));
            Assert.Empty(p.getDMCTLaiByMa("L", nhom.ID, lai.ID));
            Assert.Single(p.getDMCTLaiByMa("L", nhom.ID, Guid.NewGuid()));
            // Code "A" exists only as a plain item, so the Lai check does not see it.
            Assert.Empty(p.getDMCTLaiByMa("A", nhom.ID, Guid.NewGuid()));
            // Code "L" belongs to a Lai item, so the other four kind checks do not see it.
            Assert.Empty(p.getDMCTCongNoByMa("L", nhom.ID, Guid.NewGuid()));
            Assert.Empty(p.getDMCTVatTuByMa("L", nhom.ID, Guid.NewGuid()));
            Assert.Empty(p.getDMCTTaiSanByMa("L", nhom.ID, Guid.NewGuid()));
            Assert.Empty(p.getDMCTHopDongByMa("L", nhom.ID, Guid.NewGuid()));
        }

        /// <summary>
        /// Builds twelve root materials (V1 to V12), a child under the first and a child under the
        /// tenth. It checks that the tree of the first root holds only itself and its own child.
        /// </summary>
        [Fact]
        public void TreeLoadStopsAtItsOwnBranch()
        {
            DMS_NhomChiTiet nhom = Group();
            List<DM_ChiTietVatTu> items = new List<DM_ChiTietVatTu>();
            for (int i = 1; i <= 12; i++)
                items.Add(Item<DM_ChiTietVatTu>(nhom, "V" + i, null, i));
            DM_ChiTietVatTu first = items[0], child = Item<DM_ChiTietVatTu>(nhom, "V1C", first.ID, 1);
            items.Add(child);
            // items[9] is V10, the tenth root with STT 10. Its child would show up in the first
            // root's tree if that read matched more than the first branch.
            items.Add(Item<DM_ChiTietVatTu>(nhom, "V10C", items[9].ID, 1));
            new InportDanhMucFormPresenter().SaveListChiTietVatTu(items);
            ListDanhMucFormPresenter p = new ListDanhMucFormPresenter();
            p.UpdateMaAoDanhMuc();

            ListDanhMucFormPresenter r = new ListDanhMucFormPresenter();
            DM_ChiTiet loaded = r.GetChiTiet(first.ID);
            // The base tree read and the material tree read by MaAo agree: V1 and V1C only.
            Assert.Equal(new[] { first.ID, child.ID }, r.GetDMCayThuMuc(loaded, nhom).Select(c => c.ID));
            Assert.Equal(new[] { first.ID, child.ID }, r.GetDMCayThuMucVatTu(loaded.MaAo, nhom).Select(c => c.ID));
            // Starting at the child returns just the child, since it has no descendants.
            Assert.Equal(new[] { child.ID }, r.GetDMCayThuMucVatTu(r.GetChiTiet(child.ID).MaAo, nhom).Select(c => c.ID));
            // An empty MaAo returns the whole group: 12 roots plus 2 children.
            Assert.Equal(14, r.GetDMCayThuMucVatTu("", nhom).Count);
        }

        /// <summary>
        /// A material row can be looked up by the ID of its item, even when that item was read
        /// through the plain item list.
        /// </summary>
        [Fact]
        public void KindRowIsFoundByTheIdOfItsItem()
        {
            DMS_NhomChiTiet nhom = Group();
            DM_ChiTietVatTu vt = Item<DM_ChiTietVatTu>(nhom, "VT", null, 1);
            vt.DVT = "cai";
            DM_ChiTiet plain = Item<DM_ChiTiet>(nhom, "P", null, 2);
            TestDatabase.Save(vt);
            TestDatabase.Save(plain);

            DM_ChiTiet asItem = new ListItemPresenter().ListNghiepVu(nhom).Single(c => c.Ma == "VT");
            Assert.Equal("cai", new TaxDetailsFormPresenter().DVT(asItem.ID));
            ListDanhMucFormPresenter p = new ListDanhMucFormPresenter();
            Assert.Equal("cai", p.getDMChiTietVatTuByIDChiTiet(asItem.ID).DVT);
            // A plain item has no material row, so the read gives null.
            Assert.Null(p.getDMChiTietVatTuByIDChiTiet(plain.ID));
            // The material item has no row of any other kind, so each of the other four kind reads
            // gives null.
            Assert.Null(p.getDMChiTietCongNoByIDChiTiet(vt.ID));
            Assert.Null(p.getDMChiTietTaiSanByIDChiTiet(vt.ID));
            Assert.Null(p.getDMChiTietHopDongByIDChiTiet(vt.ID));
            Assert.Null(p.getDMChiTietLaiByIDChiTiet(vt.ID));
        }

        /// <summary>
        /// Saves a new group at once under a unique code from TestDatabase.Code, so tests never
        /// share a group.
        /// </summary>
        private static DMS_NhomChiTiet Group()
        {
            DMS_NhomChiTiet nhom = new DMS_NhomChiTiet { ID = Guid.NewGuid(), Ma = TestDatabase.Code("N"), Ten = "Nhom" };
            TestDatabase.Save(nhom);
            return nhom;
        }

        /// <summary>
        /// Saves a new account with its own ID and a unique code.
        /// </summary>
        private static DM_TaiKhoan Account()
        {
            DM_TaiKhoan tk = new DM_TaiKhoan { IDTaiKhoan = Guid.NewGuid(), Ma = TestDatabase.Code("T"), Ten = "Tai khoan" };
            TestDatabase.Save(tk);
            return tk;
        }

        /// <summary>
        /// Only builds the item and does not save it; callers save it directly or through the
        /// presenter under test. Passing null for cha makes the item a root.
        /// </summary>
        private static T Item<T>(DMS_NhomChiTiet nhom, string ma, Guid? cha, int stt) where T : DM_ChiTiet, new()
        {
            return new T { ID = Guid.NewGuid(), IDNhom = nhom.ID, Ma = ma, Ten = ma, Cha = cha, STT = stt };
        }
    }
}
