-- Stand-in of the RKPD application's database: the rows it hands to this application
CREATE TABLE TRANSFER (KODE TEXT, UNITKEY TEXT, TGL TEXT, KDGAJI TEXT, URAIAN TEXT, NILAI NUMERIC);
INSERT INTO TRANSFER VALUES ('KUA', '3', '2026-07-15', NULL, 'Plafon program pendidikan dasar', 2500000000),
    ('KUA', '5', '2026-07-15', NULL, 'Plafon program kesehatan masyarakat', 1800000000);
