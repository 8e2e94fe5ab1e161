-- IXNELIO WoW Guild Roster, DNN side, for MariaDB: the links of rosters to module instances and of characters to
-- site users, and one procedure for each IXNELIO_WGRDNN_* name that WGR_DnnSqlDataProvider calls, taking its values
-- in the order the provider passes them. Loaded after the module's own SQL (MelviVan.WoWGuildRoster/sql); the user
-- drop-downs read the DNN host's Users table.

CREATE TABLE IXNELIO_WGRDNN_RosterModules (
    module_id INT NOT NULL,
    portal_id INT NOT NULL,
    roster_id INT NOT NULL,
    can_load_lua INT NOT NULL DEFAULT 0,
    PRIMARY KEY (module_id, portal_id, roster_id),
    FOREIGN KEY (roster_id) REFERENCES IXNELIO_WGR_Rosters (roster_id) ON DELETE CASCADE
);

CREATE TABLE IXNELIO_WGRDNN_CharUsers (
    user_id INT NOT NULL,
    portal_id INT NOT NULL,
    char_id INT NOT NULL,
    PRIMARY KEY (user_id, portal_id, char_id),
    FOREIGN KEY (char_id) REFERENCES IXNELIO_WGR_CharEntry (char_id) ON DELETE CASCADE
);

DELIMITER $$

-- The four tables of IXNELIO_WGR_GetRosterData, then the roster-module links, then the character-user links
CREATE PROCEDURE IXNELIO_WGRDNN_GetRosterData()
BEGIN
    CALL IXNELIO_WGR_GetRosterData();
    SELECT rm.*, r.guild_name FROM IXNELIO_WGRDNN_RosterModules rm JOIN IXNELIO_WGR_Rosters r ON r.roster_id = rm.roster_id;
    SELECT * FROM IXNELIO_WGRDNN_CharUsers;
END$$

-- Roster-module links

CREATE PROCEDURE IXNELIO_WGRDNN_GetRosterModules_ByModule(IN p_module_id INT, IN p_portal_id INT)
BEGIN
    SELECT rm.*, r.guild_name FROM IXNELIO_WGRDNN_RosterModules rm JOIN IXNELIO_WGR_Rosters r ON r.roster_id = rm.roster_id
    WHERE rm.module_id = p_module_id AND rm.portal_id = p_portal_id ORDER BY r.guild_name;
END$$

-- Every roster, with this module's link where it has one
CREATE PROCEDURE IXNELIO_WGRDNN_GetRosterModules_ForSettings(IN p_module_id INT, IN p_portal_id INT)
BEGIN
    SELECT p_module_id AS module_id, p_portal_id AS portal_id, r.roster_id, COALESCE(rm.can_load_lua, 0) AS can_load_lua, r.guild_name
    FROM IXNELIO_WGR_Rosters r LEFT JOIN IXNELIO_WGRDNN_RosterModules rm
        ON rm.roster_id = r.roster_id AND rm.module_id = p_module_id AND rm.portal_id = p_portal_id
    ORDER BY r.guild_name;
END$$

CREATE PROCEDURE IXNELIO_WGRDNN_GetRosterModules_ByRoster(IN p_roster_id INT)
BEGIN
    SELECT rm.*, r.guild_name FROM IXNELIO_WGRDNN_RosterModules rm JOIN IXNELIO_WGR_Rosters r ON r.roster_id = rm.roster_id
    WHERE rm.roster_id = p_roster_id;
END$$

CREATE PROCEDURE IXNELIO_WGRDNN_AddRosterModule(IN p_module_id INT, IN p_portal_id INT, IN p_roster_id INT, IN p_can_load_lua INT)
BEGIN
    INSERT INTO IXNELIO_WGRDNN_RosterModules (module_id, portal_id, roster_id, can_load_lua)
    VALUES (p_module_id, p_portal_id, p_roster_id, COALESCE(p_can_load_lua, 0))
    ON DUPLICATE KEY UPDATE can_load_lua = COALESCE(p_can_load_lua, 0);
END$$

CREATE PROCEDURE IXNELIO_WGRDNN_DeleteRosterModule_ByModule(IN p_module_id INT, IN p_portal_id INT)
BEGIN
    DELETE FROM IXNELIO_WGRDNN_RosterModules WHERE module_id = p_module_id AND portal_id = p_portal_id;
END$$

CREATE PROCEDURE IXNELIO_WGRDNN_DeleteRosterModule_ByIDs(IN p_module_id INT, IN p_portal_id INT, IN p_roster_id INT)
BEGIN
    DELETE FROM IXNELIO_WGRDNN_RosterModules WHERE module_id = p_module_id AND portal_id = p_portal_id AND roster_id = p_roster_id;
END$$

CREATE PROCEDURE IXNELIO_WGRDNN_DeleteRosterModule_ByRoster(IN p_roster_id INT)
BEGIN
    DELETE FROM IXNELIO_WGRDNN_RosterModules WHERE roster_id = p_roster_id;
END$$

-- Character-user links

CREATE PROCEDURE IXNELIO_WGRDNN_GetCharUsers_ByUser(IN p_user_id INT, IN p_portal_id INT)
BEGIN
    SELECT * FROM IXNELIO_WGRDNN_CharUsers WHERE user_id = p_user_id AND portal_id = p_portal_id;
END$$

CREATE PROCEDURE IXNELIO_WGRDNN_GetCharUsers_ByChar(IN p_char_id INT)
BEGIN
    SELECT * FROM IXNELIO_WGRDNN_CharUsers WHERE char_id = p_char_id;
END$$

CREATE PROCEDURE IXNELIO_WGRDNN_AddCharUser(IN p_user_id INT, IN p_portal_id INT, IN p_char_id INT)
BEGIN
    INSERT IGNORE INTO IXNELIO_WGRDNN_CharUsers (user_id, portal_id, char_id) VALUES (p_user_id, p_portal_id, p_char_id);
END$$

CREATE PROCEDURE IXNELIO_WGRDNN_DeleteCharUsers_ByUser(IN p_user_id INT, IN p_portal_id INT)
BEGIN
    DELETE FROM IXNELIO_WGRDNN_CharUsers WHERE user_id = p_user_id AND portal_id = p_portal_id;
END$$

CREATE PROCEDURE IXNELIO_WGRDNN_DeleteCharUsers_ByIDs(IN p_user_id INT, IN p_portal_id INT, IN p_char_id INT)
BEGIN
    DELETE FROM IXNELIO_WGRDNN_CharUsers WHERE user_id = p_user_id AND portal_id = p_portal_id AND char_id = p_char_id;
END$$

CREATE PROCEDURE IXNELIO_WGRDNN_DeleteCharUsers_ByChar(IN p_char_id INT)
BEGIN
    DELETE FROM IXNELIO_WGRDNN_CharUsers WHERE char_id = p_char_id;
END$$

CREATE PROCEDURE IXNELIO_WGRDNN_DeleteCharUsers_ByCharAndPortal(IN p_char_id INT, IN p_portal_id INT)
BEGIN
    DELETE FROM IXNELIO_WGRDNN_CharUsers WHERE char_id = p_char_id AND portal_id = p_portal_id;
END$$

-- The current characters of the rosters linked to a module

CREATE PROCEDURE IXNELIO_WGRDNN_GetCharEntries_ByCharClass(IN p_module_id INT, IN p_char_class VARCHAR(50), IN p_mains_only INT)
BEGIN
    SELECT c.* FROM IXNELIO_WGR_CharEntry c JOIN IXNELIO_WGRDNN_RosterModules rm ON rm.roster_id = c.roster_id
    WHERE rm.module_id = p_module_id AND c.char_class = p_char_class AND c.current_flag = 1 AND (p_mains_only = 0 OR c.primary_char = 1)
    ORDER BY c.char_level DESC, c.char_name;
END$$

CREATE PROCEDURE IXNELIO_WGRDNN_GetCharEntries_ByCharProf(IN p_module_id INT, IN p_prof_name VARCHAR(100), IN p_mains_only INT)
BEGIN
    SELECT c.* FROM IXNELIO_WGR_CharEntry c JOIN IXNELIO_WGRDNN_RosterModules rm ON rm.roster_id = c.roster_id
    WHERE rm.module_id = p_module_id AND c.current_flag = 1 AND (p_mains_only = 0 OR c.primary_char = 1)
        AND EXISTS (SELECT 1 FROM IXNELIO_WGR_CharEntryStat s WHERE s.char_id = c.char_id AND s.stat_type = 3 AND s.stat_entry = p_prof_name)
    ORDER BY c.char_level DESC, c.char_name;
END$$

CREATE PROCEDURE IXNELIO_WGRDNN_GetCharEntries_ByLevel(IN p_module_id INT, IN p_level_max INT, IN p_level_min INT, IN p_mains_only INT)
BEGIN
    SELECT c.* FROM IXNELIO_WGR_CharEntry c JOIN IXNELIO_WGRDNN_RosterModules rm ON rm.roster_id = c.roster_id
    WHERE rm.module_id = p_module_id AND c.char_level BETWEEN p_level_min AND p_level_max AND c.current_flag = 1
        AND (p_mains_only = 0 OR c.primary_char = 1)
    ORDER BY c.char_level DESC, c.char_name;
END$$

CREATE PROCEDURE IXNELIO_WGRDNN_GetCharEntryStats_ByGuildRank(IN p_module_id INT, IN p_guild_rank INT, IN p_mains_only INT)
BEGIN
    SELECT c.*, NULL AS charstat_id, NULL AS stat_type, NULL AS stat_group, NULL AS stat_entry,
        NULL AS stat_value_int, NULL AS stat_value_dec, NULL AS stat_value_str
    FROM IXNELIO_WGR_CharEntry c JOIN IXNELIO_WGRDNN_RosterModules rm ON rm.roster_id = c.roster_id
    WHERE rm.module_id = p_module_id AND c.game_guild_rank = p_guild_rank AND c.current_flag = 1 AND (p_mains_only = 0 OR c.primary_char = 1)
    ORDER BY c.char_level DESC, c.char_name;
END$$

CREATE PROCEDURE IXNELIO_WGRDNN_GetCharEntryStats_ByStatEntryAndType(IN p_module_id INT, IN p_stat_entry VARCHAR(100), IN p_stat_type INT,
    IN p_mains_only INT)
BEGIN
    SELECT c.*, s.charstat_id, s.stat_type, s.stat_group, s.stat_entry, s.stat_value_int, s.stat_value_dec, s.stat_value_str
    FROM IXNELIO_WGR_CharEntryStat s JOIN IXNELIO_WGR_CharEntry c ON c.char_id = s.char_id
        JOIN IXNELIO_WGRDNN_RosterModules rm ON rm.roster_id = c.roster_id
    WHERE rm.module_id = p_module_id AND s.stat_entry = p_stat_entry AND s.stat_type = p_stat_type AND c.current_flag = 1
        AND (p_mains_only = 0 OR c.primary_char = 1)
    ORDER BY s.stat_value_int DESC, c.char_name;
END$$

-- Drop-downs: the portal's users, and the mains of a module's rosters

CREATE PROCEDURE IXNELIO_WGRDNN_DropDownVals_DnnUsers(IN p_portal_id INT)
BEGIN
    SELECT UserID AS UserId, Username AS username, FirstName, LastName FROM Users WHERE PortalID = p_portal_id ORDER BY Username;
END$$

CREATE PROCEDURE IXNELIO_WGRDNN_DropDownVals_DnnUsers_Partial(IN p_portal_id INT, IN p_user_name VARCHAR(100), IN p_count INT)
BEGIN
    SELECT UserID AS UserId, Username AS username FROM Users WHERE PortalID = p_portal_id AND Username LIKE p_user_name
    ORDER BY Username LIMIT p_count;
END$$

CREATE PROCEDURE IXNELIO_WGRDNN_DropDownVals_MainChars(IN p_module_id INT)
BEGIN
    SELECT c.char_id, c.char_name, c.char_class, c.char_level AS char_lvl
    FROM IXNELIO_WGR_CharEntry c JOIN IXNELIO_WGRDNN_RosterModules rm ON rm.roster_id = c.roster_id
    WHERE rm.module_id = p_module_id AND c.primary_char = 1 AND c.current_flag = 1 ORDER BY c.char_name;
END$$

CREATE PROCEDURE IXNELIO_WGRDNN_DropDownVals_MainChars_Partial(IN p_module_id INT, IN p_char_name VARCHAR(50), IN p_count INT)
BEGIN
    SELECT c.char_id, c.char_name
    FROM IXNELIO_WGR_CharEntry c JOIN IXNELIO_WGRDNN_RosterModules rm ON rm.roster_id = c.roster_id
    WHERE rm.module_id = p_module_id AND c.primary_char = 1 AND c.current_flag = 1 AND c.char_name LIKE p_char_name
    ORDER BY c.char_name LIMIT p_count;
END$$

DELIMITER ;
