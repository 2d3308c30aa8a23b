-- Terima: reads the budget rows of a file the send entry wrote into the stage (replacing the units' rows when asked)
ATTACH @FILEUPLOADED AS f;
DELETE FROM RASKRTL WHERE @CREPL = 1 AND KDTAHAP = @KDTAHAP AND UNITKEY IN (SELECT UNITKEY FROM f.RASKRTL);
INSERT INTO RASKRTL SELECT UNITKEY, @KDTAHAP, KDKEGUNIT, MTGKEY, NILAI FROM f.RASKRTL;
