DROP PROCEDURE IF EXISTS DROP_SURVEY;
CREATE PROCEDURE DROP_SURVEY(IN segyid VARCHAR(20), IN DBName VARCHAR(64))
BEGIN
  CALL DELOBJECT(DBName, CONCAT('faultpolygon', segyid));
  CALL DELOBJECT(DBName, CONCAT('culturepolygon', segyid));
  CALL DELOBJECT(DBName, CONCAT('surfaceattri', segyid));
  CALL DELOBJECT(DBName, CONCAT('surfattribdata_group', segyid));
  CALL DELOBJECT(DBName, CONCAT('surfattribdata_group_relation', segyid));
  CALL DELOBJECT(DBName, CONCAT('binid_preseismicdataset', segyid));
  CALL DELOBJECT(DBName, CONCAT('preseisdata_group', segyid));
  CALL DELOBJECT(DBName, CONCAT('preseisdata_group_relation', segyid));
  CALL DELOBJECT(DBName, CONCAT('velocityspectrum', segyid));
  CALL DELOBJECT(DBName, CONCAT('seismicdataset', segyid));
  CALL DELOBJECT(DBName, CONCAT('seisdata_group', segyid));
  CALL DELOBJECT(DBName, CONCAT('seisdata_group_relation', segyid));
  CALL DELOBJECT(DBName, CONCAT('sps_s', segyid));
  CALL DELOBJECT(DBName, CONCAT('sps_r', segyid));
  CALL DELOBJECT(DBName, CONCAT('sps_x', segyid));
  CALL DELOBJECT(DBName, CONCAT('sps_segy', segyid));
  CALL DELOBJECT(DBName, CONCAT('sps_trace', segyid));
  CALL DELOBJECT(DBName, CONCAT('sps_fileinfo', segyid));
  CALL DELOBJECT(DBName, CONCAT('sps_fielddataschema', segyid));
  CALL DROP_INTP_GROUP(segyid, DBName);
  CALL DELOBJECT(DBName, CONCAT('horizon', segyid));
  SET @s = CONCAT('DELETE FROM `', DBName, '`.surveys WHERE ID = ', CAST(segyid AS SIGNED));
  PREPARE stmt FROM @s;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END;
