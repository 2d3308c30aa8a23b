-- Stand-in of the inventory application's database: the rows it hands to this application
CREATE TABLE TRANSFER (KODE TEXT, UNITKEY TEXT, TGL TEXT, KDGAJI TEXT, URAIAN TEXT, NILAI NUMERIC);
INSERT INTO TRANSFER VALUES ('BASTINV', '3', '2026-03-02', NULL, 'BAST alat tulis kantor', 6000000),
    ('INV', '3', '2026-06-30', NULL, 'Persediaan akhir semester I', 2500000);
