SELECT name FROM @PREFIXsqlite_master WHERE type = 'table' AND name LIKE '@TABLE_PREFIX%' ORDER BY name;
