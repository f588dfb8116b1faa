/*
 * Tests for the unit, unit-detail, unit-option, unit-of-measure and group-type presenters, each
 * run against the test database through TestDatabase. Most tests build a fresh code with
 * TestDatabase.Code so their rows never meet rows from other runs. Where a second presenter reads
 * the data back, the assertions show that the rows are found through the database rather than
 * through the instance that saved them.
 */
using System;
using System.Linq;
using Daldadex.Common.Entity;
using Daldadex.MVP;
using Xunit;

namespace Daldadex.Tests
{
    public class SystemTests
    {
        [Fact]
        public void AboutScreenShowsTheCompanyUnit()
        {
            // Emptying the unit table first leaves the saved unit as the only one, so GetDonVi can
            // return nothing else.
            TestDatabase.Clear("DM_DonVi");
            new SystemPresenter().SaveRow(new DM_DonVi { Ma = "DV", Ten = "Cong ty" });
            DM_DonVi donVi = new AboutDaldadexPresenter().GetDonVi();
            Assert.Equal("Cong ty", donVi.Ten);
        }

        [Fact]
        public void CompanyDataIsSavedAndFoundByCode()
        {
            string ma = TestDatabase.Code("DV");
            SystemPresenter presenter = new SystemPresenter();
            presenter.SaveRow(new DM_DonVi { Ma = ma, Ten = "Don vi" });
            presenter.SaveRowDonViChiTiet(new DM_DonViChiTiet { MaDV = ma, Ten = "Chi tiet" });
            presenter.SaveRowDonViTuyChon(new DM_DonViTuyChon { MaDV = ma, Key = ma + "K", GiaTri = "1" });
            presenter.SaveRowDonViTuyChon(new DM_DonViTuyChon { MaDV = ma, Key = ma + "L", GiaTri = "2" });

            SystemPresenter reader = new SystemPresenter();
            Assert.Equal("Don vi", reader.GetDonViDVMa(ma).Ten);
            // A lookup by a code that was never saved gives null rather than throwing.
            Assert.Null(reader.GetDonViDVMa(ma + "X"));
            Assert.Equal("Chi tiet", reader.GetDonViChiTietDVMa(ma).Ten);
            Assert.Equal("2", reader.GetDonViTuyChonDVMa(ma, ma + "L").GiaTri);
            // Option lookups need both the unit code and the key to match, so the right key under
            // the wrong unit still gives null.
            Assert.Null(reader.GetDonViTuyChonDVMa(ma + "X", ma + "L"));
            Assert.Equal("1", reader.GetDonViTuyChonDVKey(ma + "K").GiaTri);
            Assert.Equal(2, reader.GetDonViTuyChonDuaVaoMaDV(ma).Count);
            Assert.Contains(reader.GetDonViAll(), d => d.Ma == ma);
            Assert.Contains(reader.GetDonViChiTietAll(), d => d.MaDV == ma);
            Assert.Contains(reader.GetDonViTuyChonAll(), d => d.MaDV == ma);
        }

        [Fact]
        public void SavingAStoredUnitUpdatesIt()
        {
            string ma = TestDatabase.Code("DV");
            DM_DonVi donVi = new DM_DonVi { Ma = ma, Ten = "Cu" };
            // Saving the same object twice must update its stored row: Assert.Single below fails
            // if the second save inserts a copy.
            new SystemPresenter().SaveRow(donVi);
            donVi.Ten = "Moi";
            new SystemPresenter().SaveRow(donVi);

            Assert.Equal("Moi", Assert.Single(new SystemPresenter().GetDonViAll(), d => d.Ma == ma).Ten);
        }

        [Fact]
        public void UnitsOfMeasureAreListedSearchedAndDeleted()
        {
            string ma = TestDatabase.Code("U");
            UnitListPresenter presenter = new UnitListPresenter();
            DM_DVT kg = new DM_DVT { ID = Guid.NewGuid(), Ma = ma, Ten = ma + "kg" };
            Assert.Contains(presenter.SaveRow(kg), d => d.ID == kg.ID);

            UnitListPresenter reader = new UnitListPresenter();
            Assert.Contains(reader.GetAllDVT(), d => d.Ma == ma);
            // listDVT returns the units that share the code, leaving out the given ID, so the unit
            // itself is excluded and a fresh ID finds exactly one.
            Assert.Empty(reader.listDVT(ma, kg.ID));
            Assert.Single(reader.listDVT(ma, Guid.NewGuid()));
            Assert.Single(reader.GetDVTByTen(ma + "kg"));

            reader.DeleteItem(kg);
            Assert.DoesNotContain(new UnitListPresenter().GetAllDVT(), d => d.Ma == ma);
        }

        [Fact]
        public void GroupTypesAreListed()
        {
            DMS_NhomType type = new DMS_NhomType { ID = Guid.NewGuid(), TypeID = 2, Ten = "Vat tu" };
            TestDatabase.Save(type);
            // TypeID is also compared, so the stored value must come back unchanged and not just
            // the row.
            Assert.Contains(new Class1().GetAllNhomtype(), t => t.ID == type.ID && t.TypeID == 2);
        }
    }
}
