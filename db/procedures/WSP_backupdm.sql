-- Backup: the current database to <database>_DM.bak in the data folder
SELECT backup_db(@NMDBAKB || '_DM.bak');
