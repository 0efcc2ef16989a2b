DROP PROCEDURE IF EXISTS GETPICKID;
CREATE PROCEDURE GETPICKID(IN proj_id INT, IN pick_surf_name VARCHAR(128), OUT pick_surf_id INT)
BEGIN
  SET @pick_surf_id = NULL;
  SET @s = CONCAT('SELECT pick_surf_id INTO @pick_surf_id FROM vc_picksurf_name', proj_id, ' WHERE pick_surf_name = ', QUOTE(pick_surf_name));
  PREPARE stmt FROM @s;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
  IF @pick_surf_id IS NULL THEN
    SET @s = CONCAT('INSERT INTO vc_picksurf_name', proj_id, ' (pick_surf_name) VALUES (', QUOTE(pick_surf_name), ')');
    PREPARE stmt FROM @s;
    EXECUTE stmt;
    DEALLOCATE PREPARE stmt;
    SET @pick_surf_id = LAST_INSERT_ID();
  END IF;
  SET pick_surf_id = @pick_surf_id;
END;
