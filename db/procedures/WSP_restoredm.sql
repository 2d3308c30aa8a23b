-- Restore: <database>_DM.bak as the database <database>_DM
SELECT restore_db(@NMDBAKB || '_DM.bak', @NMDBAKB || '_DM');
