-- Tarik Data KUA/PPAS: deletes the unit's rows first (@FLAG1) and copies its ceilings from the RKPD database (@FLAG2)
SELECT RAISERROR('Unit belum dipilih') WHERE @UNITKEY = '';
ATTACH db_file(@NMDBINTER) AS x;
DELETE FROM TARIK WHERE @FLAG1 = 1 AND KODE = @KODE AND UNITKEY = @UNITKEY;
INSERT INTO TARIK SELECT * FROM x.TRANSFER WHERE @FLAG2 = 1 AND KODE = @KODE AND UNITKEY = @UNITKEY;
