/*
 * Checks the account screens' presenters against the test database. Each test builds entities with
 * the private helpers at the bottom and stores them, either directly through TestDatabase.Save or
 * through the presenter under test. It then reads them back, mostly through a new presenter rather
 * than the one that wrote. Codes come from TestDatabase.Code, and assertions find the test's own
 * rows by Ma or ID with Contains, or with Single over a filter, so other rows in the same tables
 * do not change the outcome.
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
    public class AccountTests
    {
        [Fact]
        public void ChartOfAccountsListsSavesAndFindsAccounts()
        {
            AccountListPresenter presenter = new AccountListPresenter();
            // saveRow hands back the stored account, which then serves as the parent of the next
            // one.
            DM_TaiKhoan parent = presenter.saveRow(Account("1"));
            DM_TaiKhoan child = Account("2", parent);
            DM_TaiKhoan other = Account("3");
            // The list SaveAll answers with must include the child it was given.
            Assert.Contains(presenter.SaveAll(new List<DM_TaiKhoan> { child, other }), a => a.Ma == child.Ma);
            // The group type is saved directly, since only typeGroup reads it here.
            DMS_NhomType type = new DMS_NhomType { ID = Guid.NewGuid(), TypeID = 7, Ten = "Loai" };
            TestDatabase.Save(type);

            AccountListPresenter reader = new AccountListPresenter();
            Assert.Contains(reader.typeGroup(), t => t.ID == type.ID);
            Assert.Contains(reader.GetAccountList(), a => a.Ma == other.Ma);
            Assert.Contains(reader.GetLoadAccount(), a => a.Ma == child.Ma && a.Cha == parent.IDTaiKhoan);
            List<string> codes = reader.GetAllAccountList().Select(a => a.Ma).ToList();
            // Only the relative order is checked: a parent must come before its child.
            Assert.True(codes.IndexOf(parent.Ma) < codes.IndexOf(child.Ma));
            // The child, a leaf, counts as a detail account; the parent, which has a child, does
            // not.
            Assert.Contains(reader.listIsTaiKhoanChiTiet(), a => a.Ma == child.Ma);
            Assert.DoesNotContain(reader.listIsTaiKhoanChiTiet(), a => a.Ma == parent.Ma);
            Assert.Equal(child.Ma, reader.GetTaiKhoanDuaVaoID(child.IDTaiKhoan).Ma);
            // An unknown ID gives null rather than throwing.
            Assert.Null(reader.GetTaiKhoanDuaVaoID(Guid.NewGuid()));
            // GetListTKNotID leaves out only the account whose ID it is given; that account's
            // child stays in the list.
            Assert.DoesNotContain(reader.GetListTKNotID(parent.IDTaiKhoan), a => a.Ma == parent.Ma);
            Assert.Contains(reader.GetListTKNotID(parent.IDTaiKhoan), a => a.Ma == child.Ma);

            // The delete goes through the presenter that did the reads, and a new presenter
            // confirms the row is gone.
            reader.DeleteItem(other);
            Assert.Null(new AccountListPresenter().GetTaiKhoanDuaVaoID(other.IDTaiKhoan));
        }

        [Fact]
        public void CodeSearchNeverReturnsTheAccountBeingEdited()
        {
            DM_TaiKhoan tk = new AccountListPresenter().saveRow(Account("4"));
            AccountListPresenter presenter = new AccountListPresenter();

            // listTaiKhoan finds accounts with this code other than the one with this ID. It finds
            // none when the ID is the account's own, and one when the ID is unknown.
            Assert.Empty(presenter.listTaiKhoan(tk.Ma, tk.IDTaiKhoan));
            Assert.Single(presenter.listTaiKhoan(tk.Ma, Guid.NewGuid()));
            // isExist answers 0 for a code already in use and 1 for a free one.
            Assert.Equal(0, presenter.isExist(new DM_TaiKhoan { Ma = tk.Ma }));
            Assert.Equal(1, presenter.isExist(new DM_TaiKhoan { Ma = tk.Ma + "X" }));
        }

        [Fact]
        public void CandidateParentsLeaveOutTheAccountAndItsDescendants()
        {
            // A three-level chain (root, mid, leaf) plus one unrelated account.
            DM_TaiKhoan root = Account("5"), mid = Account("6", root), leaf = Account("7", mid), free = Account("8");
            TestDatabase.Save(root, mid, leaf, free);

            // Giving root one of its own descendants as parent would close a loop. So the
            // candidates leave out root, mid and leaf but keep free.
            List<DM_TaiKhoan> parents = new AccountListPresenter().listTaiKhoanCha(root);
            Assert.Contains(parents, a => a.Ma == free.Ma);
            Assert.DoesNotContain(parents, a => new[] { root.Ma, mid.Ma, leaf.Ma }.Contains(a.Ma));
            // Ancestors remain candidates: leaf may still take root as its parent.
            Assert.Contains(new AccountListPresenter().listTaiKhoanCha(leaf), a => a.Ma == root.Ma);
        }

        [Fact]
        public void DeletingAnAccountLeavesNoRegistrationsOrLinksBehind()
        {
            // Both accounts get a registration of the same property, but only posted has a
            // posting.
            DM_TaiKhoan tk = Account("9"), posted = Account("9");
            DMS_TinhChatTaiKhoan property = Property("IsTest");
            DMS_NhomChiTiet group = Group();
            DM_LoaiChungTu lct = VoucherType(1);
            TB_DinhKhoan posting = Posting(posted);
            // The voucher is saved before the posting that refers to it. The detail-group row, the
            // TB_NghiepVu row and the voucher-type link belong to tk only.
            TestDatabase.Save(tk, posted, property, group, lct, Registration(tk, property), Registration(posted, property), posting.TB_ChungTu, posting,
                new DM_TaiKhoanChiTiet { ID = Guid.NewGuid(), IDTaiKhoan = tk.IDTaiKhoan, IDNhomChiTiet = group.ID },
                new TB_NghiepVu { ID = Guid.NewGuid(), IDTaiKhoan = tk.IDTaiKhoan, IDLoaiChungTu = lct.ID },
                Link(lct, tk, 1));

            AccountListPresenter presenter = new AccountListPresenter();
            // Before the delete, each of tk's dependent lists holds exactly its one row, so the
            // emptiness checked afterwards comes from DeleteTK.
            Assert.Single(presenter.lisTinhChatTK(tk), p => p.ID == property.ID);
            Assert.Single(presenter.GetNhomChiTiet(tk), g => g.ID == group.ID);
            Assert.Single(presenter.listTKCT(tk));
            Assert.Single(presenter.lisChungTuTK(tk), l => l.IDLoaiChungTu == lct.ID);

            presenter.DeleteTK(tk);
            AccountListPresenter reader = new AccountListPresenter();
            Assert.Null(reader.GetTaiKhoanDuaVaoID(tk.IDTaiKhoan));
            Assert.Empty(reader.lisTinhChatTK(tk));
            Assert.Empty(reader.lisChungTuTK(tk));
            // No presenter here lists TB_NghiepVu by account, so the test counts those rows with
            // HQL.
            Assert.Equal(0, TestDatabase.Count("select count(*) from TB_NghiepVu where IDTaiKhoan = :id", tk.IDTaiKhoan));
            // An account with postings cannot go, and then none of its rows go either.
            Assert.ThrowsAny<Exception>(() => new AccountListPresenter().DeleteTK(posted));
            Assert.Single(reader.lisTinhChatTK(posted));
        }

        [Fact]
        public void DeleteDinhKhoanRemovesThePostingsOfTheAccountWithTheirRows()
        {
            // Each account gets its own posting, and the posting of kept must survive.
            DM_TaiKhoan tk = Account("A"), kept = Account("B");
            TB_DinhKhoan posting = Posting(tk), other = Posting(kept);
            // This row sits under tk's posting and has a TB_ChiTiet and a TB_ExtRow under it.
            // DeleteDinhKhoan must therefore get past rows that refer to the posting.
            TB_ChiTietRow row = new TB_ChiTietRow { IDChiTietRow = Guid.NewGuid(), TB_DinhKhoan = posting, SoTien = 5 };
            TestDatabase.Save(tk, kept, posting.TB_ChungTu, posting, other.TB_ChungTu, other, row,
                new TB_ChiTiet { IDChiTiet = Guid.NewGuid(), TB_ChiTietRow = row }, new TB_ExtRow { IDExtRow = Guid.NewGuid(), TB_ChiTietRow = row });

            new AccountListPresenter().DeleteDinhKhoan(tk);
            // Asking by both codes shows that tk's posting is gone and that kept's is untouched.
            IList<TB_DinhKhoan> left = new ListObjectConditionPresenter().ListAccountRelect(new[] { tk.Ma, kept.Ma });
            Assert.Equal(other.IDDinhKhoan, Assert.Single(left).IDDinhKhoan);
        }

        [Fact]
        public void PropertiesAreRegisteredOnAnAccountAndDeleted()
        {
            DM_TaiKhoan tk = Account("C");
            DMS_TinhChatTaiKhoan first = Property("F1"), second = Property("F2");
            TestDatabase.Save(tk, first, second);
            // reg is built but not saved here. SaveDangKyTaiKhoan below stores it together with a
            // second registration on the account as loaded by the presenter.
            TB_DangKyTaiKhoan reg = Registration(tk, first);

            DangKyTinhChatFormPresenter presenter = new DangKyTinhChatFormPresenter();
            Assert.Contains(presenter.GetTinhChatTK(), p => p.ID == second.ID);
            DM_TaiKhoan loaded = presenter.GetAccount(tk);
            Assert.Equal(tk.Ma, loaded.Ma);
            presenter.SaveDangKyTaiKhoan(new List<TB_DangKyTaiKhoan> { reg, Registration(loaded, second) });
            Assert.Equal(2, new DangKyTinhChatFormPresenter().GetDangKyTK(tk).Count);
            // The account as listed by AccountListPresenter carries the same two registrations in
            // TB_DangKyTaiKhoans.
            Assert.Equal(2, Assert.Single(new AccountListPresenter().GetLoadAccount(), a => a.Ma == tk.Ma).TB_DangKyTaiKhoans.Count);

            // DeleteTinhChat removes one registration by its ID, leaving the one for second.
            presenter.DeleteTinhChat(reg.ID);
            Assert.Equal(second.ID, Assert.Single(new DangKyTinhChatFormPresenter().GetDangKyTK(tk)).IDTinhChat);
            // DeleteTinhChatTK takes a property and removes the registrations made under it.
            presenter.DeleteTinhChatTK(second);
            Assert.Empty(new DangKyTinhChatFormPresenter().GetDangKyTK(tk));
        }

        [Fact]
        public void AccountsAreRegisteredToAPropertyByCode()
        {
            DM_TaiKhoan tk = Account("D"), other = Account("E");
            DMS_TinhChatTaiKhoan property = Property("R");
            // The STT values are saved out of order, and one type is hidden with An.
            DM_LoaiChungTu late = VoucherType(900), early = VoucherType(899), hidden = VoucherType(901);
            hidden.An = true;
            TestDatabase.Save(tk, other, property, late, early, hidden);

            RegisterAccountPresenter presenter = new RegisterAccountPresenter();
            List<Guid> order = presenter.GetTypeVocher().Select(t => t.ID).ToList();
            // GetTypeVocher lists the types by STT, so 899 comes before 900.
            Assert.True(order.IndexOf(early.ID) < order.IndexOf(late.ID));
            Assert.Contains(presenter.LoadVoucher(), t => t.ID == late.ID);
            // LoadVoucher leaves out the hidden type.
            Assert.DoesNotContain(presenter.LoadVoucher(), t => t.ID == hidden.ID);
            Assert.Contains(presenter.GetTinhChatTK(), p => p.ID == property.ID);
            Assert.Equal(2, presenter.GetListTK(new List<Guid> { tk.IDTaiKhoan, other.IDTaiKhoan }).Count);
            // The property is loaded back by code, and the registration is built on that instance.
            DMS_TinhChatTaiKhoan byCode = presenter.GetTinhChatTKByMa(property.Ma);

            presenter.SaveDangKyTaiKhoan(new List<TB_DangKyTaiKhoan> { Registration(tk, byCode) });
            // GetAllAccount lists the accounts registered under the property with this code.
            Assert.Equal(tk.IDTaiKhoan, Assert.Single(new RegisterAccountPresenter().GetAllAccount(property.Ma)).IDTaiKhoan);
            presenter.DeleteTinhChatTK(byCode);
            Assert.Empty(new RegisterAccountPresenter().GetAllAccount(property.Ma));
        }

        [Fact]
        public void AccountsAreLinkedToAVoucherTypeOnEachSide()
        {
            DM_TaiKhoan debit = Account("G"), credit = Account("H");
            DM_LoaiChungTu lct = VoucherType(2);
            DMS_TinhChatTaiKhoan property = Property("S");
            TestDatabase.Save(debit, credit, lct, property);

            SelectAccountFormPresenter presenter = new SelectAccountFormPresenter();
            DM_LoaiChungTu byCode = presenter.GetLoaiChungTuByMa(lct.Ma);
            // HeSo 1 links the debit account and -1 the credit account to the same voucher type.
            presenter.SaveLoaiCTTK(new List<DM_LoaiChungTuTK> { Link(byCode, debit, 1), Link(byCode, credit, -1) });
            presenter.SaveDangKyTaiKhoan(new List<TB_DangKyTaiKhoan> { Registration(credit, presenter.GetTinhChatTKByMa(property.Ma)) });
            Assert.Single(presenter.GetListTK(new List<Guid> { debit.IDTaiKhoan }));
            Assert.Equal(credit.Ma, Assert.Single(presenter.GetAllAccount(property.Ma)).Ma);

            SelectAccountFormPresenter reader = new SelectAccountFormPresenter();
            // GetAccountByLoaiCT picks one side by HeSo.
            Assert.Equal(debit.Ma, Assert.Single(reader.GetAccountByLoaiCT(lct.Ma, 1)).Ma);
            Assert.Equal(credit.Ma, Assert.Single(reader.GetAccountByLoaiCT(lct.Ma, -1)).Ma);
            // DeleteLoaiCT removes only the side given, so the credit link stays. DeleteTinhChatTK
            // then clears the property's registrations.
            reader.DeleteLoaiCT(lct, 1);
            reader.DeleteTinhChatTK(property);
            Assert.Empty(reader.GetAccountByLoaiCT(lct.Ma, 1));
            Assert.Single(reader.GetAccountByLoaiCT(lct.Ma, -1));
            Assert.Empty(reader.GetAllAccount(property.Ma));
        }

        [Fact]
        public void VoucherTypesAreRegisteredOnAnAccount()
        {
            DM_TaiKhoan tk = Account("J");
            DM_LoaiChungTu a = VoucherType(3), b = VoucherType(4);
            TestDatabase.Save(tk, a, b);

            DangKyPhanHanhFormPresenter presenter = new DangKyPhanHanhFormPresenter();
            Assert.Contains(presenter.GetTypeVocher(), t => t.ID == b.ID);
            DM_TaiKhoan loaded = presenter.GetAccount(tk);
            // Two links of one account to two voucher types, one on each side.
            presenter.SaveLoaiCTTK(new List<DM_LoaiChungTuTK> { Link(a, loaded, 1), Link(b, loaded, -1) });
            Assert.Equal(2, new DangKyPhanHanhFormPresenter().ListDetailAccount(tk).Count);

            // The screen loads the links, adds one, deletes all and saves its list back on the same presenter.
            List<DM_LoaiChungTuTK> links = presenter.ListDetailAccount(tk);
            // A third link, to voucher type a on its other side.
            links.Add(Link(a, loaded, -1));
            presenter.DelDetailAccount(tk.IDTaiKhoan);
            presenter.SaveLoaiCTTK(links);
            // Three rows result: the two loaded links, deleted and written back, plus the new one.
            Assert.Equal(3, new DangKyPhanHanhFormPresenter().ListDetailAccount(tk).Count);

            // Here DelDetailAccount takes an account ID and clears that account's links.
            presenter.DelDetailAccount(tk.IDTaiKhoan);
            Assert.Empty(new DangKyPhanHanhFormPresenter().ListDetailAccount(tk));
        }

        [Fact]
        public void AccountsAreRegisteredOnAVoucherType()
        {
            DM_TaiKhoan tk = Account("K");
            DM_LoaiChungTu lct = VoucherType(5);
            TestDatabase.Save(tk, lct);

            TaiKhoanPhanHanhFormPresenter presenter = new TaiKhoanPhanHanhFormPresenter();
            // GetTypeVoucher returns the voucher type with the same Ma as the one passed.
            Assert.Equal(lct.Ma, presenter.GetTypeVoucher(lct).Ma);
            Assert.Contains(presenter.GetListTaiKhoan(), t => t.Ma == tk.Ma);
            presenter.SaveLoaiCTTK(new List<DM_LoaiChungTuTK> { Link(lct, tk, 1) });
            Assert.Equal(tk.IDTaiKhoan, Assert.Single(new TaiKhoanPhanHanhFormPresenter().GetLCTTaiKhoan(lct)).IDTaiKhoan);

            // Unlike the one in DangKyPhanHanhFormPresenter, this DelDetailAccount takes the
            // voucher type's ID and removes that type's links.
            presenter.DelDetailAccount(lct.ID);
            Assert.Empty(new TaiKhoanPhanHanhFormPresenter().GetLCTTaiKhoan(lct));
        }

        [Fact]
        public void ReportConditionsListTheAccountsCarryingAPropertyFlag()
        {
            // The flag is unique to this test, so only this test's registration carries it.
            string flag = TestDatabase.Code("Is");
            DM_TaiKhoan flagged = Account("L"), plain = Account("M");
            DMS_TinhChatTaiKhoan property = Property(flag);
            TB_DangKyTaiKhoan reg = Registration(flagged, property);
            TestDatabase.Save(flagged, plain, property, reg);

            // Without a flag, ListAccount lists accounts that have no registration as well. With a
            // flag, it lists only accounts registered under it; the presenter for the tax
            // condition does the same.
            Assert.Contains(new MainBookConditionPresenter().ListAccount(), a => a.Ma == plain.Ma);
            Assert.Equal(flagged.Ma, Assert.Single(new MainBookConditionPresenter().ListAccount(flag)).Ma);
            Assert.Contains(new TaxConditionPresenter().ListAccount(), a => a.Ma == plain.Ma);
            Assert.Equal(flagged.Ma, Assert.Single(new TaxConditionPresenter().ListAccount(flag)).Ma);
        }

        [Fact]
        public void PropertyCardListsAssetsAndThoseOfTheNamedDepartments()
        {
            DM_TaiKhoan tk = Account("N");
            // The department is itself a DM_ChiTiet, and assets point to it through Cha.
            DM_ChiTiet dept = new DM_ChiTiet { ID = Guid.NewGuid(), Ma = TestDatabase.Code("BP"), Ten = "Bo phan" };
            DM_ChiTietTaiSan inDept = Asset(dept), alone = Asset(null);
            TestDatabase.Save(tk, dept, inDept, alone);

            PropertyCardConditionPresenter presenter = new PropertyCardConditionPresenter();
            Assert.Contains(presenter.ListAccount(), a => a.Ma == tk.Ma);
            IList<DM_ChiTiet> assets = presenter.ListDetail();
            Assert.Contains(assets, d => d.ID == inDept.ID);
            Assert.Contains(assets, d => d.ID == alone.ID);
            // ListDetail returns assets with or without a department, but not the department row
            // itself.
            Assert.DoesNotContain(assets, d => d.ID == dept.ID);
            Assert.Equal(inDept.ID, Assert.Single(presenter.ListDetailDepartment(new List<string> { dept.Ma })).ID);
            // An empty list of department codes gives no assets, not all of them.
            Assert.Empty(presenter.ListDetailDepartment(new List<string>()));
        }

        [Fact]
        public void TransactionConditionListsOnlyAccountsWithPostings()
        {
            DM_TaiKhoan posted = Account("P"), idle = Account("Q");
            TB_DinhKhoan posting = Posting(posted);
            TestDatabase.Save(posted, idle, posting.TB_ChungTu, posting);

            // Only an account that has a posting is listed.
            IList<DM_TaiKhoan> list = new TransactionConditionPresenter().ListAccount();
            Assert.Contains(list, a => a.Ma == posted.Ma);
            Assert.DoesNotContain(list, a => a.Ma == idle.Ma);
        }

        [Fact]
        public void ObjectConditionFindsAccountsAndPostingsByCode()
        {
            DM_TaiKhoan a = Account("R"), b = Account("S"), c = Account("T");
            TB_DinhKhoan posting = Posting(a), skipped = Posting(c);
            TestDatabase.Save(a, b, c, posting.TB_ChungTu, posting, skipped.TB_ChungTu, skipped);

            ListObjectConditionPresenter presenter = new ListObjectConditionPresenter();
            Assert.Contains(presenter.ListAccount(), t => t.Ma == c.Ma);
            // The result has a before b although the codes were given as b then a, and
            // Assert.Equal compares the order.
            Assert.Equal(new[] { a.Ma, b.Ma }, presenter.ListAccount(new[] { b.Ma, a.Ma }).Select(t => t.Ma));
            // Only postings of the given codes come back: a's posting is found, b has none, and c
            // was not asked for.
            Assert.Equal(posting.IDDinhKhoan, Assert.Single(presenter.ListAccountRelect(new[] { a.Ma, b.Ma })).IDDinhKhoan);
            // An empty code array gives no postings.
            Assert.Empty(presenter.ListAccountRelect(new string[0]));
        }

        [Fact]
        public void DetailAccountsShowTheirGroupsAndItems()
        {
            DM_TaiKhoan linked = Account("U"), plain = Account("V");
            DMS_NhomChiTiet group = Group();
            DM_ChiTiet item = new DM_ChiTiet { ID = Guid.NewGuid(), IDNhom = group.ID, Ma = TestDatabase.Code("CT"), Ten = "Muc" };
            // Only linked has a DM_TaiKhoanChiTiet row tying it to the group. item belongs to the
            // group through IDNhom.
            TestDatabase.Save(linked, plain, group, item, new DM_TaiKhoanChiTiet { ID = Guid.NewGuid(), IDTaiKhoan = linked.IDTaiKhoan, IDNhomChiTiet = group.ID });

            DetailAccountPresenter presenter = new DetailAccountPresenter();
            Assert.Contains(presenter.ListAccount(), a => a.Ma == plain.Ma);
            // ListAccountDetail lists only the accounts tied to a group.
            Assert.Contains(presenter.ListAccountDetail(), a => a.Ma == linked.Ma);
            Assert.DoesNotContain(presenter.ListAccountDetail(), a => a.Ma == plain.Ma);
            Assert.Equal(group.ID, Assert.Single(presenter.ListObjectGroup(linked)).ID);
            Assert.Equal(item.ID, Assert.Single(presenter.ListDetail(group)).ID);

            GeneratedDetailAccountPresenter generated = new GeneratedDetailAccountPresenter();
            Assert.Contains(generated.ListGroupObject(), g => g.ID == group.ID);
            // Given accounts, ListGroupObject lists the groups tied to any of them. plain on its
            // own is tied to none.
            Assert.Equal(group.ID, Assert.Single(generated.ListGroupObject(new List<DM_TaiKhoan> { plain, linked })).ID);
            Assert.Empty(generated.ListGroupObject(new List<DM_TaiKhoan> { plain }));
        }

        [Fact]
        public void EntireDetailSavesAGroupAndListsItWithItsType()
        {
            DMS_NhomType type = new DMS_NhomType { ID = Guid.NewGuid(), TypeID = 3, Ten = "Kho" };
            TestDatabase.Save(type);
            DMS_NhomChiTiet group = Group();
            // The type is set as an object reference, not as an ID.
            group.DMS_NhomType = type;

            new EntireDetailPresenter().SaveRow(group);
            DMS_NhomChiTiet listed = Assert.Single(new EntireDetailPresenter().ListDetail(), g => g.ID == group.ID);
            // The group comes back with its type loaded, carrying TypeID 3.
            Assert.Equal(3, listed.DMS_NhomType.TypeID);
        }

        [Fact]
        public void OpenBooksLinksAccountsToGroupsAndKeepsTheGridLayout()
        {
            DM_TaiKhoan tk = Account("W"), mate = Account("X"), alone = Account("Y");
            DMS_NhomChiTiet group = Group();
            TestDatabase.Save(tk, mate, alone, group);

            OpenBooksFormPresenter presenter = new OpenBooksFormPresenter();
            Assert.Contains(presenter.AllNhomChiTiet(), g => g.ID == group.ID);
            // These links carry no ID of their own, unlike the rows the other tests build.
            presenter.SaveListTK(new List<DM_TaiKhoanChiTiet>
            {
                new DM_TaiKhoanChiTiet { IDTaiKhoan = tk.IDTaiKhoan, IDNhomChiTiet = group.ID },
                new DM_TaiKhoanChiTiet { IDTaiKhoan = mate.IDTaiKhoan, IDNhomChiTiet = group.ID }
            });
            OpenBooksFormPresenter reader = new OpenBooksFormPresenter();
            Assert.Equal(group.ID, Assert.Single(reader.ListDetailAccount(tk)).IDNhomChiTiet);
            Assert.Equal(2, reader.ListDetailAccountByNhomChiTiet(group).Count);
            // GetGroupAccount lists the other accounts in tk's groups and leaves out tk itself.
            // alone is in no group.
            Assert.Equal(mate.Ma, Assert.Single(reader.GetGroupAccount(tk)).Ma);
            Assert.Empty(reader.GetGroupAccount(alone));

            // Called without an argument, DelDetailAccount removes the links saved here, so tk has
            // none left.
            reader.DelDetailAccount();
            Assert.Empty(new OpenBooksFormPresenter().ListDetailAccount(tk));

            // LoadLayoutGrid takes no ID, and the test expects it to return exactly these rows, so
            // they are saved under this fixed ID.
            Guid layout = new Guid("9dbda8f7-e3dc-4385-9587-08a67f422579");
            presenter.SaveLayoutGrid(new List<DMS_TuyChon>
            {
                new DMS_TuyChon { IDTuyChon = Guid.NewGuid(), ID = layout, Ma = "Ten", GiaTri = "200", STT = 2 },
                new DMS_TuyChon { IDTuyChon = Guid.NewGuid(), ID = layout, Ma = "Ma", GiaTri = "80", STT = 1 }
            });
            List<DMS_TuyChon> loaded = new OpenBooksFormPresenter().LoadLayoutGrid();
            // The rows come back ordered by STT, although they were saved in the opposite order.
            Assert.Equal(new[] { "Ma", "Ten" }, loaded.Select(o => o.Ma));
            // A loaded row is changed and saved again. It is updated in place: there are still
            // exactly two rows, now holding 90 and 200.
            loaded[0].GiaTri = "90";
            presenter.SaveLayoutGrid(loaded);
            loaded = new OpenBooksFormPresenter().LoadLayoutGrid();
            Assert.Equal(new[] { "90", "200" }, loaded.Select(o => o.GiaTri));
        }

        private static DM_TaiKhoan Account(string prefix, DM_TaiKhoan cha = null)
        {
            // Cha holds the parent's ID, or null for a top-level account.
            return new DM_TaiKhoan { IDTaiKhoan = Guid.NewGuid(), Ma = TestDatabase.Code(prefix), Ten = "TK", Cha = cha?.IDTaiKhoan };
        }

        private static DMS_TinhChatTaiKhoan Property(string flag)
        {
            return new DMS_TinhChatTaiKhoan { ID = Guid.NewGuid(), Ma = TestDatabase.Code("TC"), Ten = "Tinh chat", Flag = flag };
        }

        private static TB_DangKyTaiKhoan Registration(DM_TaiKhoan tk, DMS_TinhChatTaiKhoan property)
        {
            // The registration copies the property's Flag, so both carry the same flag.
            return new TB_DangKyTaiKhoan { ID = Guid.NewGuid(), DM_TaiKhoan = tk, IDTinhChat = property.ID, Flag = property.Flag };
        }

        private static DM_LoaiChungTu VoucherType(int stt)
        {
            return new DM_LoaiChungTu { ID = Guid.NewGuid(), Ma = TestDatabase.Code("LCT"), Ten = "Loai", STT = stt };
        }

        private static DM_LoaiChungTuTK Link(DM_LoaiChungTu lct, DM_TaiKhoan tk, int heso)
        {
            // The tests use HeSo 1 and -1 for the two sides of a voucher type.
            return new DM_LoaiChungTuTK { ID = Guid.NewGuid(), IDLoaiChungTu = lct.ID, IDTaiKhoan = tk.IDTaiKhoan, HeSo = heso };
        }

        private static DMS_NhomChiTiet Group()
        {
            return new DMS_NhomChiTiet { ID = Guid.NewGuid(), Ma = TestDatabase.Code("N"), Ten = "Nhom" };
        }

        private static DM_ChiTietTaiSan Asset(DM_ChiTiet dept)
        {
            // Cha ties the asset to a department by ID; null leaves it in no department.
            return new DM_ChiTietTaiSan { ID = Guid.NewGuid(), Ma = TestDatabase.Code("TS"), Ten = "Tai san", Cha = dept?.ID, NgaySuDung = DateTime.Today };
        }

        /// <summary>
        /// Each posting gets a voucher of its own, which callers save before the posting. The
        /// posting has HeSo 1 and an amount of 10.
        /// </summary>
        private static TB_DinhKhoan Posting(DM_TaiKhoan tk)
        {
            TB_ChungTu ct = new TB_ChungTu { IDChungTu = Guid.NewGuid(), SoChungTu = TestDatabase.Code("CT"), NgayChungTu = DateTime.Today, NgayGhiSo = DateTime.Today };
            return new TB_DinhKhoan { IDDinhKhoan = Guid.NewGuid(), TB_ChungTu = ct, DM_TaiKhoan = tk, HeSo = 1, SoTien = 10 };
        }
    }
}
