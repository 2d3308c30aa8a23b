-- Stand-in of the receivables application's database: the rows it hands to this application
CREATE TABLE TRANSFER (KODE TEXT, UNITKEY TEXT, TGL TEXT, KDGAJI TEXT, URAIAN TEXT, NILAI NUMERIC);
INSERT INTO TRANSFER VALUES ('PIUTANG', '6', '2026-06-30', NULL, 'Piutang pasien umum', 350000000),
    ('SISIH', '6', '2026-06-30', NULL, 'Penyisihan piutang tak tertagih', 17500000);
