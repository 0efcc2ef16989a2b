CREATE TABLE IF NOT EXISTS unit_code (
  id INT NOT NULL PRIMARY KEY,
  symbol VARCHAR(32) NOT NULL,
  domain VARCHAR(64) NOT NULL DEFAULT ''
) ENGINE=InnoDB;
INSERT IGNORE INTO unit_code (id, symbol, domain) VALUES
  (0, '', 'none'),
  (1, 'm', 'length'),
  (2, 'ft', 'length'),
  (3, 'ms', 'time'),
  (4, 'm/s', 'velocity'),
  (5, 'km', 'length'),
  (6, 'Mm', 'length'),
  (7, 's', 'time'),
  (8, 'deg', 'angle'),
  (26, 'g/cm3', 'density'),
  (52, 'mm', 'length'),
  (53, 'cm', 'length'),
  (54, 'us/ft', 'slowness'),
  (55, 'us/m', 'slowness'),
  (56, 'API', 'gamma ray'),
  (57, 'ohm.m', 'resistivity'),
  (58, '%', 'ratio');
