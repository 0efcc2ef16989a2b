DROP PROCEDURE IF EXISTS INSERT_PICK;
CREATE PROCEDURE INSERT_PICK(IN proj_id INT, IN well_id INT, IN pick_surf_name VARCHAR(128), IN pick_dept DOUBLE)
BEGIN
  DECLARE nPickSurfID INT;
  CALL GETPICKID(proj_id, pick_surf_name, nPickSurfID);
  SET @s = CONCAT('INSERT INTO pick', proj_id, ' (well_id, pick_surf_id, pick_obs_no, pick_depth, pick_depth_ouom, pick_date, create_date, update_date)',
    ' SELECT ', well_id, ', ', nPickSurfID, ', COUNT(*) + 1, ', pick_dept, ', ''m'', NOW(), NOW(), NOW() FROM pick', proj_id,
    ' WHERE well_id = ', well_id, ' AND pick_surf_id = ', nPickSurfID);
  PREPARE stmt FROM @s;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END;
