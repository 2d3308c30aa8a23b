-- Stand-in of the BLUD application's database: the rows it hands to this application
CREATE TABLE TRANSFER (KODE TEXT, UNITKEY TEXT, TGL TEXT, KDGAJI TEXT, URAIAN TEXT, NILAI NUMERIC);
INSERT INTO TRANSFER VALUES ('RBABLUD', '6', '2026-01-02', NULL, 'RBA pendapatan jasa layanan', 12000000000),
    ('LRABLUD', '6', '2026-03-31', NULL, 'Realisasi triwulan I', 2800000000), ('LRABLUD', '6', '2026-06-30', NULL, 'Realisasi triwulan II', 3100000000);
