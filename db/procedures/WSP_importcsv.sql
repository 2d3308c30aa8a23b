-- Import CSV: the lines of the uploaded file but the first (column names), split by the chosen separator, into the chosen table
DROP TABLE IF EXISTS temp.csv;
CREATE TEMP TABLE csv AS SELECT '["' || replace(value, CASE @FORMAT WHEN 1 THEN ';' ELSE ',' END, '","') || '"]' AS j
    FROM json_each('["' || replace(replace(read_file(@FILEUPLOADED), char(13), ''), char(10), '","') || '"]') WHERE key > 0 AND value <> '';
INSERT INTO KEGUNIT SELECT j->>0, j->>1, j->>2, j->>3, j->>4, j->>5 FROM csv WHERE @INDEX = 0;
INSERT INTO RASKRTL SELECT j->>0, j->>1, j->>2, j->>3, j->>4 FROM csv WHERE @INDEX = 1;
