-- The automation scripts' store (_toad_automation): scripts, their runs, schedules, variables
-- and connections. Used by the app server and by the scheduler plug-in.
DELIMITER $

DROP PROCEDURE IF EXISTS _toad_automation.toad_auto_add_artifact $
CREATE PROCEDURE _toad_automation.toad_auto_add_artifact(IN ownerName VARCHAR(80), IN scriptName VARCHAR(255), IN scriptFileName VARCHAR(255), IN fileDescription VARCHAR(4096), IN file LONGBLOB, IN fileType VARCHAR(32), IN productName VARCHAR(128), IN productVer VARCHAR(64))
  SQL SECURITY DEFINER
BEGIN
  INSERT INTO _toad_automation.toad_auto_scripts (owner, script_id, script_name, description, script, object_type) VALUES (ownerName, scriptName, scriptFileName, fileDescription, file, UPPER(fileType))
    ON DUPLICATE KEY UPDATE script_name = VALUES(script_name), description = VALUES(description), script = VALUES(script), object_type = VALUES(object_type);
  INSERT IGNORE INTO _toad_automation.toad_auto_artifacts (owner, script_id, artifact_name) VALUES (ownerName, scriptName, scriptFileName);
END $

DROP PROCEDURE IF EXISTS _toad_automation.toad_auto_drop_artifact $
CREATE PROCEDURE _toad_automation.toad_auto_drop_artifact(IN ownerName VARCHAR(80), IN objectName VARCHAR(255), IN fileType VARCHAR(32))
  SQL SECURITY DEFINER
BEGIN
  DELETE FROM _toad_automation.toad_auto_artifacts WHERE owner = ownerName AND script_id = objectName;
  DELETE FROM _toad_automation.toad_auto_scripts WHERE owner = ownerName AND script_id = objectName;
END $

DROP PROCEDURE IF EXISTS _toad_automation.toad_auto_drop_artifact_and_connection $
CREATE PROCEDURE _toad_automation.toad_auto_drop_artifact_and_connection(IN ownerOrDatabase VARCHAR(80), IN objectName VARCHAR(255), IN fileType VARCHAR(32))
  SQL SECURITY DEFINER
BEGIN
  -- a published file or connection of the hub tree (the client passes its owner, or on hubs from 2.5 on its database):
  -- its hub object and content, its automation entry and the connections published with it
  DECLARE databaseName VARCHAR(64);
  DECLARE ownerName VARCHAR(80);
  SELECT o.database_name, o.owner INTO databaseName, ownerName FROM hub_information_schema.hub_objects o
    WHERE (o.owner = ownerOrDatabase OR o.database_name = ownerOrDatabase) AND o.object_name = objectName AND o.object_type = UPPER(fileType) LIMIT 1;
  CALL hub_information_schema.hub_drop_object(databaseName, objectName, fileType);
  CALL _toad_automation.toad_auto_drop_artifact(ownerName, objectName, fileType);
  -- the connections published with it (associated with it), unless another script or file uses them too
  DELETE FROM _toad_automation.toad_auto_script_connections WHERE owner = ownerName
    AND connection_id IN (SELECT sc.connection_id FROM _toad_automation.toad_auto_script_connection sc WHERE sc.script_owner = ownerName AND sc.script_id = objectName)
    AND connection_id NOT IN (SELECT sc.connection_id FROM _toad_automation.toad_auto_script_connection sc WHERE sc.connection_owner = ownerName AND sc.script_id <> objectName);
  DELETE FROM _toad_automation.toad_auto_script_connection WHERE script_owner = ownerName AND script_id = objectName;
END $

DROP PROCEDURE IF EXISTS _toad_automation.toad_auto_drop_script $
CREATE PROCEDURE _toad_automation.toad_auto_drop_script(IN ownerName VARCHAR(80), IN objectName VARCHAR(255))
  SQL SECURITY DEFINER
BEGIN
  DELETE FROM _toad_automation.toad_auto_script_schedule WHERE owner = ownerName AND script_id = objectName;
  DELETE FROM _toad_automation.toad_auto_script_variables WHERE owner = ownerName AND script_id = objectName;
  DELETE FROM _toad_automation.toad_auto_script_connection WHERE script_owner = ownerName AND script_id = objectName;
  DELETE FROM _toad_automation.toad_auto_scripts WHERE owner = ownerName AND script_id = objectName;
  -- the script's hub object and content go with it (its callers, the desktop client and the scheduler, call nothing else)
  DELETE FROM hub_information_schema.hub_blobs WHERE database_name = CONCAT('data_', ownerName) AND blob_name = objectName;
  DELETE FROM hub_information_schema.hub_objects WHERE database_name = CONCAT('data_', ownerName) AND object_name = objectName AND object_type = 'SCRIPT';
END $

DROP PROCEDURE IF EXISTS _toad_automation.toad_auto_add_connection $
CREATE PROCEDURE _toad_automation.toad_auto_add_connection(IN ownerName VARCHAR(80), IN connectionName VARCHAR(255), IN mediatorInfo TEXT, IN encryptionKey TEXT)
  SQL SECURITY DEFINER
BEGIN
  INSERT INTO _toad_automation.toad_auto_script_connections (owner, connection_id, mediator, encription_key) VALUES (ownerName, connectionName, mediatorInfo, encryptionKey)
    ON DUPLICATE KEY UPDATE mediator = VALUES(mediator), encription_key = VALUES(encription_key);
END $

DROP PROCEDURE IF EXISTS _toad_automation.toad_auto_associate_script_with_connection $
CREATE PROCEDURE _toad_automation.toad_auto_associate_script_with_connection(IN ownerName VARCHAR(80), IN connectionName VARCHAR(255), IN scriptName VARCHAR(255))
  SQL SECURITY DEFINER
BEGIN
  INSERT IGNORE INTO _toad_automation.toad_auto_script_connection (script_owner, script_id, connection_owner, connection_id) VALUES (ownerName, scriptName, ownerName, connectionName);
END $

DROP PROCEDURE IF EXISTS _toad_automation.toad_auto_add_variable $
CREATE PROCEDURE _toad_automation.toad_auto_add_variable(IN ownerName VARCHAR(80), IN scriptName VARCHAR(255), IN varName VARCHAR(128), IN VarDescription VARCHAR(1024), IN varType VARCHAR(64), IN varDefaultValue VARCHAR(4096), IN varValue VARCHAR(4096))
  SQL SECURITY DEFINER
BEGIN
  REPLACE INTO _toad_automation.toad_auto_script_variables (owner, script_id, name, description, type, default_value, value)
    VALUES (ownerName, scriptName, varName, VarDescription, varType, varDefaultValue, varValue);
END $

DROP PROCEDURE IF EXISTS _toad_automation.toad_auto_update_script_credential $
CREATE PROCEDURE _toad_automation.toad_auto_update_script_credential(IN ownerName VARCHAR(80), IN objectName VARCHAR(255), IN userId VARCHAR(255), IN userPassword TEXT, IN userDomain VARCHAR(128), IN encryptionKey TEXT)
  SQL SECURITY DEFINER
BEGIN
  UPDATE _toad_automation.toad_auto_scripts SET user_id = userId, user_password = userPassword, user_domain = userDomain, encryption_key = encryptionKey
    WHERE owner = ownerName AND script_id = objectName;
END $

DROP PROCEDURE IF EXISTS _toad_automation.toad_auto_update_script_max_execution $
CREATE PROCEDURE _toad_automation.toad_auto_update_script_max_execution(IN ownerName VARCHAR(80), IN objectName VARCHAR(255), IN max_execution INT)
  SQL SECURITY DEFINER
BEGIN
  UPDATE _toad_automation.toad_auto_scripts s SET s.max_execution_minutes = max_execution WHERE s.owner = ownerName AND s.script_id = objectName;
END $

DROP PROCEDURE IF EXISTS _toad_automation.toad_auto_enable_script $
CREATE PROCEDURE _toad_automation.toad_auto_enable_script(IN p_owner VARCHAR(80), IN p_script VARCHAR(255))
  SQL SECURITY DEFINER
BEGIN
  UPDATE _toad_automation.toad_auto_scripts SET enabled = 1 WHERE owner = p_owner AND script_id = p_script;
  CALL _toad_automation.toad_auto_set_script_schedule(p_owner, p_script);
END $

DROP PROCEDURE IF EXISTS _toad_automation.toad_auto_disable_script $
CREATE PROCEDURE _toad_automation.toad_auto_disable_script(IN p_owner VARCHAR(80), IN p_script VARCHAR(255))
  SQL SECURITY DEFINER
BEGIN
  UPDATE _toad_automation.toad_auto_scripts SET enabled = 0, next_execution = NULL WHERE owner = p_owner AND script_id = p_script;
END $

DROP PROCEDURE IF EXISTS _toad_automation.toad_auto_reset_schedule $
CREATE PROCEDURE _toad_automation.toad_auto_reset_schedule(IN p_owner VARCHAR(80), IN p_script VARCHAR(255))
  SQL SECURITY DEFINER
BEGIN
  DELETE FROM _toad_automation.toad_auto_script_schedule WHERE owner = p_owner AND script_id = p_script;
  UPDATE _toad_automation.toad_auto_scripts SET next_execution = NULL, status = 'INITIAL' WHERE owner = p_owner AND script_id = p_script;
END $

DROP FUNCTION IF EXISTS _toad_automation.toad_auto_next_start $
CREATE FUNCTION _toad_automation.toad_auto_next_start(startAt DATETIME, endAt DATETIME, quantity INT, unit VARCHAR(16)) RETURNS DATETIME
  NOT DETERMINISTIC NO SQL
BEGIN
  -- a schedule row's next start after now: its start_at, or with a repeat (every quantity units: MINUTE, HOUR, DAY,
  -- WEEK or MONTH, as the publishing wizard and the web write them) the first start_at + n * quantity units after
  -- now, each counted from start_at; none past the row's end
  DECLARE n INT;
  DECLARE nextAt DATETIME DEFAULT startAt;
  IF startAt <= NOW() AND quantity > 0 THEN
    SET n = CASE UPPER(unit) WHEN 'MINUTE' THEN TIMESTAMPDIFF(MINUTE, startAt, NOW()) WHEN 'HOUR' THEN TIMESTAMPDIFF(HOUR, startAt, NOW())
      WHEN 'DAY' THEN TIMESTAMPDIFF(DAY, startAt, NOW()) WHEN 'WEEK' THEN TIMESTAMPDIFF(WEEK, startAt, NOW())
      WHEN 'MONTH' THEN TIMESTAMPDIFF(MONTH, startAt, NOW()) END DIV quantity * quantity;
    REPEAT
      SET n = n + quantity;
      SET nextAt = CASE UPPER(unit) WHEN 'MINUTE' THEN startAt + INTERVAL n MINUTE WHEN 'HOUR' THEN startAt + INTERVAL n HOUR
        WHEN 'DAY' THEN startAt + INTERVAL n DAY WHEN 'WEEK' THEN startAt + INTERVAL n WEEK WHEN 'MONTH' THEN startAt + INTERVAL n MONTH END;
    UNTIL nextAt IS NULL OR nextAt > NOW() END REPEAT;
  END IF;
  RETURN IF(nextAt > NOW() AND (endAt IS NULL OR nextAt <= endAt), nextAt, NULL);
END $

DROP PROCEDURE IF EXISTS _toad_automation.toad_auto_set_script_schedule $
CREATE PROCEDURE _toad_automation.toad_auto_set_script_schedule(IN ownerName VARCHAR(80), IN objectName VARCHAR(255))
  SQL SECURITY DEFINER
BEGIN
  -- due next at the earliest next start of its schedule rows (a repeating row's next repeat after a run)
  UPDATE _toad_automation.toad_auto_scripts s SET s.next_execution =
    (SELECT MIN(_toad_automation.toad_auto_next_start(sc.start_at, sc.end_at, sc.repeat_quantity, sc.repeat_time_unit)) FROM _toad_automation.toad_auto_script_schedule sc WHERE sc.owner = ownerName AND sc.script_id = objectName
       AND (sc.end_at IS NULL OR sc.end_at > NOW())),
    s.status = IF(s.status = 'RUNNING', s.status, 'SCHEDULED')
    WHERE s.owner = ownerName AND s.script_id = objectName AND s.enabled = 1;
END $

DROP PROCEDURE IF EXISTS _toad_automation.toad_auto_set_script_schedule_initial $
CREATE PROCEDURE _toad_automation.toad_auto_set_script_schedule_initial(IN ownerName VARCHAR(80), IN objectName VARCHAR(255), IN startTime DATETIME, IN doNow TINYINT(1))
  SQL SECURITY DEFINER
BEGIN
  -- SCHEDULED: the scheduler plug-in runs it once next_execution has passed
  UPDATE _toad_automation.toad_auto_scripts SET next_execution = IFNULL(startTime, NOW()), status = 'SCHEDULED', last_executed = IFNULL(last_executed, NOW(6))
    WHERE owner = ownerName AND script_id = objectName;
END $

DROP PROCEDURE IF EXISTS _toad_automation.toad_auto_add_script_location $
CREATE PROCEDURE _toad_automation.toad_auto_add_script_location(IN ownerName VARCHAR(80), IN objectName VARCHAR(255), IN location VARCHAR(1024))
  SQL SECURITY DEFINER
BEGIN
  UPDATE _toad_automation.toad_auto_scripts SET script_location = location WHERE owner = ownerName AND script_id = objectName;
END $

DROP PROCEDURE IF EXISTS _toad_automation.toad_auto_update_script_status $
CREATE PROCEDURE _toad_automation.toad_auto_update_script_status(IN ownerName VARCHAR(80), IN objectName VARCHAR(255), IN newStatus VARCHAR(32))
  SQL SECURITY DEFINER
BEGIN
  UPDATE _toad_automation.toad_auto_scripts SET status = newStatus WHERE owner = ownerName AND script_id = objectName;
END $

DROP PROCEDURE IF EXISTS _toad_automation.toad_auto_set_script_status_interrupted $
CREATE PROCEDURE _toad_automation.toad_auto_set_script_status_interrupted()
  SQL SECURITY DEFINER
BEGIN
  UPDATE _toad_automation.toad_auto_script_executions SET status = 'ERROR', execution_end = NOW(6), exit_code = 333 WHERE status = 'RUNNING';
  UPDATE _toad_automation.toad_auto_scripts SET status = 'INITIAL' WHERE status = 'RUNNING';
END $

DROP PROCEDURE IF EXISTS _toad_automation.toad_auto_set_script_status $
CREATE PROCEDURE _toad_automation.toad_auto_set_script_status(IN ownerName VARCHAR(80), IN objectName VARCHAR(255), IN startTime DATETIME(6), IN endTime DATETIME(6), IN newStatus VARCHAR(32), IN code INT, IN newLog LONGTEXT)
  SQL SECURITY DEFINER
BEGIN
  INSERT INTO _toad_automation.toad_auto_script_executions (owner, script_id, execution_start, execution_end, status, exit_code, execution_log)
    VALUES (ownerName, objectName, startTime, endTime, newStatus, code, newLog)
    ON DUPLICATE KEY UPDATE execution_end = VALUES(execution_end), status = VALUES(status), exit_code = VALUES(exit_code), execution_log = VALUES(execution_log);
  UPDATE _toad_automation.toad_auto_scripts SET status = newStatus, last_executed = startTime WHERE owner = ownerName AND script_id = objectName;
END $

DROP PROCEDURE IF EXISTS _toad_automation.toad_auto_save_script_log $
CREATE PROCEDURE _toad_automation.toad_auto_save_script_log(IN ownerName VARCHAR(80), IN objectName VARCHAR(255), IN startTime DATETIME(6), IN newLog LONGTEXT)
  SQL SECURITY DEFINER
BEGIN
  UPDATE _toad_automation.toad_auto_script_executions SET execution_log = newLog WHERE owner = ownerName AND script_id = objectName AND execution_start = startTime;
END $

DROP PROCEDURE IF EXISTS _toad_automation.toad_auto_add_connection_result $
CREATE PROCEDURE _toad_automation.toad_auto_add_connection_result(IN ownerName VARCHAR(80), IN connectionName VARCHAR(255), IN testDate DATETIME, IN result VARCHAR(16), IN description TEXT)
  SQL SECURITY DEFINER
BEGIN
  UPDATE _toad_automation.toad_auto_script_connections SET test_date = testDate, test_result = result, test_description = description
    WHERE owner = ownerName AND connection_id = connectionName;
END $
