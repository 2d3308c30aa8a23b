-- Stand-in of the payroll application's database: the rows it hands to this application
CREATE TABLE TRANSFER (KODE TEXT, UNITKEY TEXT, TGL TEXT, KDGAJI TEXT, URAIAN TEXT, NILAI NUMERIC);
INSERT INTO TRANSFER VALUES ('GAJI', '3', '2026-01-01', '1', 'Gaji induk Januari', 85000000),
    ('GAJI', '3', '2026-02-01', '1', 'Gaji induk Februari', 85500000), ('GAJI', '3', '2026-02-15', '2', 'Gaji susulan Februari', 4000000);
