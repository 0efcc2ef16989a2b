DROP PROCEDURE IF EXISTS DROP_FAULT_TABLES;
CREATE PROCEDURE DROP_FAULT_TABLES(IN prj_id VARCHAR(20), IN survey_id VARCHAR(20), IN DBName VARCHAR(64))
BEGIN
  CALL DELOBJECT(DBName, CONCAT('se_fault_plane', prj_id, '_', survey_id));
  CALL DELOBJECT(DBName, CONCAT('se_faultsegment', prj_id, '_', survey_id));
END;
