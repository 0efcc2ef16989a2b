CREATE TABLE IF NOT EXISTS conclusion_type (
  id INT NOT NULL PRIMARY KEY,
  name VARCHAR(64) NOT NULL,
  describ VARCHAR(255) NULL,
  codeid INT NOT NULL
) ENGINE=InnoDB;
INSERT IGNORE INTO conclusion_type (id, name, describ, codeid) VALUES
  (1, '油气解释', '测井油气解释结论', 100),
  (2, '岩性解释', '测井岩性解释结论', 200),
  (3, '试油结论', '试油试气结论', 300);
