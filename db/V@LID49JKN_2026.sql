-- Stand-in of the JKN application's database: the rows it hands to this application
CREATE TABLE TRANSFER (KODE TEXT, UNITKEY TEXT, TGL TEXT, KDGAJI TEXT, URAIAN TEXT, NILAI NUMERIC);
INSERT INTO TRANSFER VALUES ('RKAJKN', '5', '2026-01-02', NULL, 'Jasa pelayanan JKN', 1500000),
    ('RKAJKN', '5', '2026-01-02', NULL, 'Obat dan BMHP JKN', 900000), ('SPJJKN', '5', '2026-02-10', NULL, 'SPJ jasa pelayanan Februari', 120000),
    ('SPJJKN', '5', '2026-03-10', NULL, 'SPJ jasa pelayanan Maret', 130000);
