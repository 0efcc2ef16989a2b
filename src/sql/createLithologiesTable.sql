CREATE TABLE IF NOT EXISTS lithologies (
  id INT NOT NULL PRIMARY KEY,
  name VARCHAR(64) NOT NULL,
  minerals VARCHAR(255) NULL,
  proportion VARCHAR(255) NULL,
  codeid INT NULL
) ENGINE=InnoDB;
INSERT IGNORE INTO lithologies (id, name, minerals, proportion, codeid) VALUES
  (1, '砂岩', '石英,长石', '0.8,0.2', 1),
  (2, '泥岩', '黏土,石英', '0.7,0.3', 2),
  (3, '灰岩', '方解石', '1', 3);
