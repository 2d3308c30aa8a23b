-- Kirim: writes the unit's budget rows of the stage to the file @FILEFINAL, which the download link serves
SELECT RAISERROR('Unit belum dipilih') WHERE @UNITKEY = '';
ATTACH @FILEFINAL AS f;
DROP TABLE IF EXISTS f.RASKRTL;
CREATE TABLE f.RASKRTL AS SELECT * FROM main.RASKRTL WHERE UNITKEY = @UNITKEY AND KDTAHAP = @KDTAHAP;
