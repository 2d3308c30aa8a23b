-- Stand-in of the asset application's database: the rows it hands to this application
CREATE TABLE TRANSFER (KODE TEXT, UNITKEY TEXT, TGL TEXT, KDGAJI TEXT, URAIAN TEXT, NILAI NUMERIC);
INSERT INTO TRANSFER VALUES ('BAST', '3', '2026-02-20', NULL, 'BAST pengadaan meja siswa', 45000000),
    ('BAST', '3', '2026-11-05', NULL, 'BAST pengadaan laptop', 120000000), ('SUSUT', '3', '2026-06-30', NULL, 'Penyusutan semester I', 7500000);
