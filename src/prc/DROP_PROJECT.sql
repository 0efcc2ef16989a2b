DROP PROCEDURE IF EXISTS DROP_PROJECT;
CREATE PROCEDURE DROP_PROJECT(IN segyid VARCHAR(20), IN DBName VARCHAR(64))
BEGIN
  DECLARE nDone INT DEFAULT 0;
  DECLARE nSurveyID INT;
  DECLARE curSurvey CURSOR FOR SELECT ID FROM surveys WHERE PROJECTID = CAST(segyid AS SIGNED);
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET nDone = 1;
  OPEN curSurvey;
  survey_loop: LOOP
    FETCH curSurvey INTO nSurveyID;
    IF nDone = 1 THEN
      LEAVE survey_loop;
    END IF;
    CALL DROP_FAULT_TABLES(segyid, nSurveyID, DBName);
    CALL DROP_SURVEY(nSurveyID, DBName);
  END LOOP;
  CLOSE curSurvey;
  CALL DELOBJECT(DBName, CONCAT('well_master', segyid));
  CALL DELOBJECT(DBName, CONCAT('well_pos_data', segyid));
  CALL DELOBJECT(DBName, CONCAT('log_curve', segyid));
  CALL DELOBJECT(DBName, CONCAT('log_curve_data', segyid));
  CALL DELOBJECT(DBName, CONCAT('time_depth_curve', segyid));
  CALL DELOBJECT(DBName, CONCAT('pick', segyid));
  CALL DELOBJECT(DBName, CONCAT('vc_picksurf_name', segyid));
  CALL DELOBJECT(DBName, CONCAT('wavelet', segyid));
  CALL DELOBJECT(DBName, CONCAT('corewafer', segyid));
  CALL DELOBJECT(DBName, CONCAT('imagelog', segyid));
  CALL DELOBJECT(DBName, CONCAT('wellgroup', segyid));
  CALL DELOBJECT(DBName, CONCAT('wellgroup_well_relation', segyid));
  CALL DELOBJECT(DBName, CONCAT('well_interpet_conclusion', segyid));
  CALL DELOBJECT(DBName, CONCAT('interpconclstandardsymbolconfig', segyid));
  CALL DELOBJECT(DBName, CONCAT('well_site_attributes', segyid));
  CALL DELOBJECT(DBName, CONCAT('crossplotpolygon', segyid));
  CALL DELOBJECT(DBName, CONCAT('randomline', segyid));
  CALL DELOBJECT(DBName, CONCAT('dl_model', segyid));
  SET @s = CONCAT('DELETE FROM `', DBName, '`.projects WHERE ID = ', CAST(segyid AS SIGNED));
  PREPARE stmt FROM @s;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END;
