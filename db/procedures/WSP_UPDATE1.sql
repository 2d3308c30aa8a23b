SELECT update_db();
