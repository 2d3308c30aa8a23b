SELECT create_db(@Newdbname);
