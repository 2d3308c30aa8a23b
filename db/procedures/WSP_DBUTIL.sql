SELECT backup_db(@Filename) WHERE @Modeop = 'backup';
SELECT restore_db(@Filename, @Newdbname) WHERE @Modeop = 'restore';
