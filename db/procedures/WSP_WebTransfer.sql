-- Pindah Tahapan with "Transfer data": copies every unit's budget rows of the stage before @kdtahap into @kdtahap
INSERT INTO RASKRTL (UNITKEY, KDTAHAP, KDKEGUNIT, MTGKEY, NILAI)
SELECT UNITKEY, @kdtahap, KDKEGUNIT, MTGKEY, NILAI FROM RASKRTL WHERE KDTAHAP = CAST(CAST(@kdtahap AS INTEGER) - 1 AS TEXT);
