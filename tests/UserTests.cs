/*
 * Tests the user and company-unit presenters against the shared test database. Each test makes
 * codes of its own with TestDatabase.Code, saves through one presenter and reads back through a
 * new one. The online-count test and the first-run test first empty whole tables, because what
 * they check depends on every row in them.
 */
using System;
using System.Linq;
using Daldadex.Common.Entity;
using Daldadex.Common.Utils;
using Daldadex.MVP;
using NHibernate;
using Xunit;

namespace Daldadex.Tests
{
    public class UserTests
    {
        private static TB_User NewUser(string ma, string pass = "")
        {
            return new TB_User { IDUser = Guid.NewGuid(), Ma = ma, Ten = ma, MatKhau = pass, DateOnline = DateTime.Now };
        }

        [Fact]
        public void UsersAreListedSavedSearchedAndDeleted()
        {
            string ma = TestDatabase.Code("U");
            UsersListPresenter presenter = new UsersListPresenter(null, null);
            TB_User user = NewUser(ma);
            // SaveRow returns the list of users after the save, and the new user must be in it.
            Assert.Contains(presenter.SaveRow(user), u => u.IDUser == user.IDUser);

            UsersListPresenter reader = new UsersListPresenter(null, null);
            Assert.Contains(reader.GetAllUsers(), u => u.Ma == ma);
            // listUser(ma, id) leaves out the row whose ID is given. With the user's own ID no
            // other row has this code, so the result is empty; with an unknown ID the user is
            // found.
            Assert.Empty(reader.listUser(ma, user.IDUser));
            Assert.Single(reader.listUser(ma, Guid.NewGuid()));
            // isExist gives 0 for a code that is stored and 1 for one that is not.
            Assert.Equal(0, reader.isExist(new TB_User { Ma = ma }));
            Assert.Equal(1, reader.isExist(new TB_User { Ma = ma + "X" }));

            reader.DeleteItem(user);
            Assert.DoesNotContain(new UsersListPresenter(null, null).GetAllUsers(), u => u.Ma == ma);
        }

        [Fact]
        public void LoginAndSystemUserChecksNeedAnExactMatch()
        {
            string ma = TestDatabase.Code("A");
            UsersListPresenter presenter = new UsersListPresenter(null, null);
            // The password is kept Base64-encoded. The round trip with non-ASCII text checks that
            // it comes back unchanged.
            string pass = presenter.EncodeStringToBase64("mật khẩu");
            Assert.Equal("mật khẩu", presenter.DecodeBase64ToString(pass));
            TB_User admin = NewUser(ma, pass);
            admin.IsSystem = true;
            presenter.SaveRow(admin);
            presenter.SaveRow(NewUser(ma + "B", pass));

            UsersListPresenter reader = new UsersListPresenter(null, null);
            Assert.Equal(0, reader.CheckLogin(ma, pass));
            // Only the case of the last letter differs and the login fails, so the comparison is
            // exact. CheckLogin gives 0 for a match and 1 otherwise.
            Assert.Equal(1, reader.CheckLogin(ma, reader.EncodeStringToBase64("mật khẩU")));
            Assert.Equal(1, reader.CheckLogin(ma + "X", pass));
            // Only the user saved with IsSystem set gets 0.
            Assert.Equal(0, reader.IsSystemUser(ma));
            Assert.Equal(1, reader.IsSystemUser(ma + "B"));
        }

        [Fact]
        public void NumberOnlineCountsUsersSeenInTheLastMinute()
        {
            // NumberOnline counts across the whole table, so rows from other tests are removed
            // first. Tests do not run in parallel, so none are added meanwhile.
            TestDatabase.Clear("TB_User");
            UsersListPresenter presenter = new UsersListPresenter(null, null);
            presenter.SaveRow(NewUser(TestDatabase.Code("N")));
            TB_User away = NewUser(TestDatabase.Code("N"));
            // A DateOnline an hour old is not counted, so of the two users only the first one
            // counts.
            away.DateOnline = DateTime.Now.AddHours(-1);
            presenter.SaveRow(away);

            Assert.Equal(1, new UsersListPresenter(null, null).NumberOnline());
        }

        [Fact]
        public void CompanyUnitsAreFoundByName()
        {
            string ma = TestDatabase.Code("C");
            new SystemPresenter().SaveRow(new DM_DonVi { Ma = ma, Ten = ma + " ten" });
            new SystemPresenter().SaveRowDonViChiTiet(new DM_DonViChiTiet { MaDV = ma, Ten = "ct" });
            new SystemPresenter().SaveRowDonViTuyChon(new DM_DonViTuyChon { MaDV = ma, Key = "K", GiaTri = "v" });

            UsersListPresenter presenter = new UsersListPresenter(null, null);
            Assert.Contains(presenter.GetNameDonVi(), d => d.Ma == ma);
            Assert.Equal(ma, presenter.GetDataDonVi(ma + " ten").Ma);
            Assert.Equal("ct", presenter.GetDonViChiTietDuaVaoMa(ma).Ten);
            Assert.Equal("v", Assert.Single(presenter.GetDonViTuyChonDuaVaoMa(ma)).GiaTri);
        }

        [Fact]
        public void FirstRunSetupSavesTheCompanyAndItsUsers()
        {
            string ma = TestDatabase.Code("F");
            UsersNewPresenter presenter = new UsersNewPresenter();
            // GetDVbyMa takes no code, so the unit table must hold only the unit saved here for
            // its result to be known.
            TestDatabase.Clear("DM_DonVi");
            presenter.SaveData(new DM_DonVi { Ma = ma, Ten = "Cong ty dau" });
            Assert.Equal("Cong ty dau", new UsersNewPresenter().GetDVbyMa().Ten);

            TB_User user = NewUser(ma, presenter.MaHoa("123"));
            Assert.Contains(presenter.SaveDataUser(user), u => u.IDUser == user.IDUser);
            // MaHoa and MaHoaNguoc must round-trip: the stored password decodes back to 123.
            Assert.Equal("123", presenter.MaHoaNguoc(user.MatKhau));

            UsersNewPresenter reader = new UsersNewPresenter();
            Assert.Empty(reader.listuser(ma, user.IDUser));
            // This one-argument CheckLogin gives 0 while a user with the code exists and 1 after
            // DeleteTK removes that user.
            Assert.Equal(0, reader.CheckLogin(ma));
            Assert.Equal(1, reader.CheckLogin(ma + "X"));

            reader.DeleteTK(user.IDUser);
            Assert.Equal(1, new UsersNewPresenter().CheckLogin(ma));

            // A user is saved again so that DeleteAll has a row to remove; afterwards no users are
            // left at all.
            reader.SaveDataUser(NewUser(ma));
            new UsersNewPresenter().DeleteAll();
            Assert.Empty(new UsersListPresenter(null, null).GetAllUsers());
        }
    }
}
