using System;
using Daldadex.Common.Entity;
using Daldadex.MVP;

// Saves a company unit and two units of measure through the presenters, then lists the units
// of measure, on the database that hibernate.cfg.xml beside the program names.
SystemPresenter system = new SystemPresenter();
if (system.GetDonViDVMa("DV01") == null)
    system.SaveRow(new DM_DonVi { Ma = "DV01", Ten = "Cong ty mau" });

UnitListPresenter units = new UnitListPresenter();
foreach (string ten in new[] { "Kg", "Cai" })
{
    if (units.GetDVTByTen(ten).Count == 0)
        units.SaveRow(new DM_DVT { Ma = ten.ToUpper(), Ten = ten });
}

foreach (DM_DVT dvt in new UnitListPresenter().GetAllDVT())
    Console.WriteLine(dvt.Ma + "\t" + dvt.Ten);
