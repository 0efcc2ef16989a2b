DROP PROCEDURE IF EXISTS CREATE_FAULT_TABLES;
CREATE PROCEDURE CREATE_FAULT_TABLES(IN prj_id VARCHAR(20), IN survey_id VARCHAR(20))
BEGIN
  SET @s = CONCAT('CREATE TABLE IF NOT EXISTS se_fault_plane', prj_id, '_', survey_id, ' (planeid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, fault_name VARCHAR(128) NOT NULL, color VARCHAR(32) NULL, line_weight INT NULL, create_date DATETIME NULL, create_user_id INT NULL, update_date DATETIME NULL, update_user_id INT NULL, enable_triangulation VARCHAR(8) NULL, z_domain INT NULL, interpretation_status INT NULL, interpretation_version_name VARCHAR(128) NULL, segment_modification_date DATETIME NULL, groupid INT NULL, z_unit INT NULL, xy_unit INT NULL) ENGINE=InnoDB');
  PREPARE stmt FROM @s;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
  SET @s = CONCAT('CREATE TABLE IF NOT EXISTS se_faultsegment', prj_id, '_', survey_id, ' (segment_id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, planeid INT NOT NULL, linetype INT NULL, linenum INT NULL, pointnum INT NULL, datablobxy LONGBLOB NULL, groupid INT NULL, data_source VARCHAR(64) NULL) ENGINE=InnoDB');
  PREPARE stmt FROM @s;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END;
