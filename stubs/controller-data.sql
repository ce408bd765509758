-- Stand-in for the Green Box Controller (a device, not rebuilt): the node groups and nodes it would have
-- reported, with the nodes' own set-point limits (°F), and a saved week-day schedule. Loaded after schema.sql.
INSERT INTO NodeGroup (NodeGroupName, OccupancyTemp, UnOccupancyTemp, OccupiedDBTemp, UnoccupiedDBTemp,
                       OccupiedDBSpan, UnoccupiedDBSpan, IsToDEnabled) VALUES
    ('Office WPT', 72, 80, NULL, NULL, NULL, NULL, true),
    ('Warehouse DB', NULL, NULL, 72, 75, 4, 10, false),
    ('Lobby Mixed', 70, 78, 72, 76, 4, 8, false),
    ('Annex New', 0, 0, 0, 0, 0, 0, false);

INSERT INTO Node (NodeGroupID, NodeName, NodeType, MinSetPoint, MaxSetPoint, OccState) VALUES
    (1, 'WPT-101', 'WPT', 60, 85, 1),
    (1, 'WPT-102', 'WPT', 62, 82, 1),
    (2, 'DB-201', 'DB', 55, 90, 0),
    (2, 'DB-202', 'DB', 58, 88, 0),
    (3, 'WPT-301', 'WPT', 60, 85, 0),
    (3, 'DB-302', 'DB', 55, 90, 0),
    (4, 'WPT-401', 'WPT', 60, 85, 0),
    (4, 'NEW-402', NULL, 60, 85, 0);

INSERT INTO Profile (NodeGroupID, ProfileTypeID, ProfileName) VALUES (1, 1, 'Week Day');
INSERT INTO ProfileSetPoint VALUES
    (1, '1900-01-01 06:00', 70),
    (1, '1900-01-01 18:00', 78);
