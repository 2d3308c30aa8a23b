SELECT backup_db(@Filename);
