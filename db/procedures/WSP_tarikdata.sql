-- Tarik Data (RKA JKN, BAST, Penyusutan, Persediaan, Piutang, Penyisihan): the unit's rows of kind @KODE, up to @TANGGAL when chosen
SELECT RAISERROR('Unit belum dipilih') WHERE @UNITKEY = '';
ATTACH db_file(@NMDBINTER) AS x;
DELETE FROM TARIK WHERE KODE = @KODE AND UNITKEY = @UNITKEY;
INSERT INTO TARIK SELECT * FROM x.TRANSFER WHERE KODE = @KODE AND UNITKEY = @UNITKEY AND (@TANGGAL IS NULL OR TGL <= @TANGGAL);
